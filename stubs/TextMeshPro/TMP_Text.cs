// Stand-in for TextMesh Pro (namespace TMPro): TMP_Text and TextMeshProUGUI hold their text and its
// settings, TMP_FontAsset is a placeholder asset, TextAlignmentOptions the alignment values.
// Nothing is laid out or drawn; maxVisibleCharacters is what a typewriter reveals.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject
    {
    }

    /// <summary>
    /// Only nine of the alignments; TextMesh Pro also defines justified, flush and other options,
    /// which have no name here.
    /// </summary>
    public enum TextAlignmentOptions
    {
        TopLeft = 257,
        Top = 258,
        TopRight = 260,
        Left = 513,
        Center = 514,
        Right = 516,
        BottomLeft = 1025,
        Bottom = 1026,
        BottomRight = 1028,
    }

    /// <summary>
    /// Setters only store values; TextMesh Pro would also mark the text for a rebuild.
    /// </summary>
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] private string m_text = "";
        [SerializeField] private TMP_FontAsset m_fontAsset;
        [SerializeField] private float m_fontSize = 36f;
        [SerializeField] private float m_characterSpacing;
        [SerializeField] private bool m_enableWordWrapping = true;
        [SerializeField] private TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;
        [SerializeField] private int m_maxVisibleCharacters = 99999;

        public virtual string text
        {
            get => m_text;
            set => m_text = value ?? "";
        }

        public TMP_FontAsset font
        {
            get => m_fontAsset;
            set => m_fontAsset = value;
        }

        public float fontSize
        {
            get => m_fontSize;
            set => m_fontSize = value;
        }

        public float characterSpacing
        {
            get => m_characterSpacing;
            set => m_characterSpacing = value;
        }

        public bool enableWordWrapping
        {
            get => m_enableWordWrapping;
            set => m_enableWordWrapping = value;
        }

        public TextAlignmentOptions alignment
        {
            get => m_textAlignment;
            set => m_textAlignment = value;
        }

        public int maxVisibleCharacters
        {
            get => m_maxVisibleCharacters;
            set => m_maxVisibleCharacters = value;
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
