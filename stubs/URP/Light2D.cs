// Stand-in for URP's UnityEngine.Rendering.Universal.Light2D: a 2D light that holds its settings.
// Nothing is lit.
namespace UnityEngine.Rendering.Universal
{
    public class Light2D : MonoBehaviour
    {
        public enum LightType
        {
            Parametric = 0,
            Freeform = 1,
            Sprite = 2,
            Point = 3,
            Global = 4,
        }

        public enum OverlapOperation
        {
            Additive = 0,
            AlphaBlend = 1,
        }

        /// <summary>
        /// Public fields here; URP's Light2D exposes these settings as properties instead.
        /// </summary>
        public LightType lightType = LightType.Point;
        public Color color = Color.white;
        public float intensity = 1f;
        public int blendStyleIndex;
        public int lightOrder;
        public OverlapOperation overlapOperation;
        public float shadowIntensity = 0.75f;
    }
}
