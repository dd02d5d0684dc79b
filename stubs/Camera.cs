// Stand-in for Unity's Camera and renderers (orthographic view math only, nothing is drawn); not the real Unity.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static Camera cached;
        public float orthographicSize = 5, fieldOfView = 60;
        public bool orthographic = true;
        public TransparencySortMode transparencySortMode;

        public static Camera main
        {
            get
            {
                if (!IsMain(cached)) cached = Engine.components.OfType<Camera>().FirstOrDefault(IsMain);
                return cached;
            }
        }
        static bool IsMain(Camera c) => c && c.enabled && c.gameObject.Live && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera");

        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            // Always uses orthographic math and ignores orthographic, fieldOfView and rotation,
            // unlike Unity, which projects by field of view for perspective cameras.
            return new Vector3(p.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
    }

    public class Renderer : Behaviour
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer { }
}
