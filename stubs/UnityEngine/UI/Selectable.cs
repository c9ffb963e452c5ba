// Stand-in for UnityEngine.UI's Selectable, Button, Toggle, Slider and Scrollbar: controls that hold
// their value; Slider clamps to its range.

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : EventSystems.UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private Graphic m_TargetGraphic;

        public bool interactable
        {
            get => m_Interactable;
            set => m_Interactable = value;
        }

        // Unset, it is the Image beside it, as the editor sets a new control's target graphic.
        public Image image
        {
            get => m_TargetGraphic != null ? m_TargetGraphic as Image : GetComponent<Image>();
            set => m_TargetGraphic = value;
        }
    }

    public class Button : Selectable
    {
    }

    public class Toggle : Selectable
    {
        [SerializeField] private bool m_IsOn;

        public bool isOn
        {
            get => m_IsOn;
            // Unlike Unity, setting isOn here fires no onValueChanged and ignores toggle groups.
            set => m_IsOn = value;
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private float m_Value;

        public float minValue
        {
            get => m_MinValue;
            set
            {
                m_MinValue = value;
                Set(m_Value);
            }
        }

        public float maxValue
        {
            get => m_MaxValue;
            set
            {
                m_MaxValue = value;
                Set(m_Value);
            }
        }

        public float value
        {
            get => m_Value;
            set => Set(value);
        }

        /// <summary>
        /// Unlike Unity, no onValueChanged fires here and there is no wholeNumbers rounding.
        /// </summary>
        private void Set(float input) => m_Value = Mathf.Clamp(input, m_MinValue, m_MaxValue);
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] private float m_Value;

        public float value
        {
            get => m_Value;
            set => m_Value = Mathf.Clamp01(value);
        }
    }
}
