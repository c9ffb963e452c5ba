// Stand-in for UnityEngine.Texture, Texture2D, Sprite, Material, Renderer and SpriteRenderer:
// placeholder assets with a name and size, and renderers that hold their sprite and enabled flag.
// Nothing is drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
        [SerializeField] private int m_Width;
        [SerializeField] private int m_Height;

        public int width => m_Width;

        public int height => m_Height;

        internal void SetSize(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            SetSize(width, height);
        }
    }

    public class Sprite : Object
    {
        [SerializeField] private Texture2D m_Texture;
        [SerializeField] private Rect m_Rect;
        [SerializeField] private Vector2 m_Pivot;

        public Texture2D texture => m_Texture;

        public Rect rect => m_Rect;

        public Vector2 pivot => m_Pivot;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
            => new Sprite { m_Texture = texture, m_Rect = rect, m_Pivot = pivot };
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }
}
