// Stand-in for Unity's immediate-mode GUI: nothing is rendered; GUI.Box and GUI.Label record what
// they drew this frame, for the host's screen command.
namespace UnityEngine
{
    public struct Rect
    {
        /// <summary>
        /// The position and size are dropped here, unlike Unity's Rect, which keeps them as x, y,
        /// width and height.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
        }

        public void SetPixels(Color[] colors)
        {
        }

        public void Apply()
        {
        }
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            normal.background = other.normal.background;
            fontSize = other.fontSize;
        }
    }

    public class GUISkin
    {
        public GUIStyle box = new GUIStyle();
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        public static void Box(Rect position, string text, GUIStyle style)
        {
            Engine.Drawn.Add("box \"" + text + "\"");
        }

        public static void Label(Rect position, string text)
        {
            Engine.Drawn.Add("label \"" + text + "\"");
        }
    }
}
