// Stand-in for UnityEngine.Camera: an orthographic 2D camera that maps world points to screen
// pixels from its position and orthographicSize. Nothing is rendered.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
            => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            return new Vector3(
                Screen.width * (0.5f + offset.x / (2f * orthographicSize * aspect)),
                Screen.height * (0.5f + offset.y / (2f * orthographicSize)),
                offset.z);
        }
    }
}
