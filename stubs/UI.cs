// Stand-in for Unity's UI (UnityEngine.UI): components that keep their values, nothing is drawn; not the real Unity.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => gameObject.transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    /// <summary>
    /// No onClick event here, unlike Unity's Button.
    /// </summary>
    public class Button : MonoBehaviour { }
}
