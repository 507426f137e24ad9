// Stand-in for Unity's UI: Text, Image and Button hold their values; nothing is drawn. Not Unity itself.
namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = Color.white;

        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>(); } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
    }
}
