// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI. Plain: nothing is drawn; GUI.Button returns true
// in the OnGUI of the frame after the start called the stand-in extra GUI.Click(text). Not the real engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        static readonly List<string> pending = new List<string>(), active = new List<string>();
        static readonly List<string> shown = new List<string>();
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
        public static bool enabled = true;
        public static int depth;

        // Stand-in extra: the next OnGUI, a GUI.Button with that text returns true (once).
        public static void Click(string text) { pending.Add(text); }
        // Stand-in extra: the texts of the buttons and labels laid out during the last OnGUI pass.
        public static List<string> Shown { get { return new List<string>(shown); } }

        internal static void BeginFrame() { active.Clear(); active.AddRange(pending); pending.Clear(); shown.Clear(); }
        internal static void EndFrame() { active.Clear(); }
        internal static void Reset() { pending.Clear(); active.Clear(); shown.Clear(); matrix = Matrix4x4.identity; skin = new GUISkin(); color = backgroundColor = contentColor = Color.white; enabled = true; depth = 0; }

        static bool Pressed(string text)
        {
            shown.Add(text ?? "");
            if (!enabled || text == null || !active.Remove(text)) return false;
            return true;
        }
        public static bool Button(Rect position, string text) { return Pressed(text); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Pressed(text); }
        public static bool Button(Rect position, GUIContent content) { return Pressed(content == null ? null : content.text); }
        public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Pressed(content == null ? null : content.text); }
        public static bool Button(Rect position, Texture image) { return Pressed(image == null ? null : image.name); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Pressed(image == null ? null : image.name); }
        public static void Label(Rect position, string text) { shown.Add(text ?? ""); }
        public static void Label(Rect position, string text, GUIStyle style) { shown.Add(text ?? ""); }
        public static void Label(Rect position, GUIContent content) { shown.Add(content == null ? "" : content.text); }
        public static void Label(Rect position, Texture image) { }
        public static void Box(Rect position, string text) { }
        public static void Box(Rect position, string text, GUIStyle style) { }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public class GUIContent
    {
        public string text = "", tooltip = "";
        public Texture image;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
    }

    public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }
    public class RectOffset { public int left, right, top, bottom; public RectOffset() { } public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; } }

    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap, richText, stretchWidth = true, stretchHeight;
        public float fixedWidth, fixedHeight;
        public Font font;
        public RectOffset padding = new RectOffset(), margin = new RectOffset(), border = new RectOffset();
        public GUIStyle() { }
        /// <summary>
        /// Padding, margin, border, fixed sizes, stretch flags and richText keep their defaults,
        /// and the state objects are shared with the other style, whereas Unity's copy constructor
        /// copies every setting.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            name = other.name; normal = other.normal; hover = other.hover; active = other.active; focused = other.focused;
            fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; wordWrap = other.wordWrap; font = other.font;
        }
    }

    public class GUISkin : ScriptableObject
    {
        public Font font;
        public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle(), textField = new GUIStyle(), textArea = new GUIStyle(), toggle = new GUIStyle(), window = new GUIStyle();
        public GUIStyle[] customStyles = new GUIStyle[0];
        /// <summary>
        /// Only customStyles is searched, and an unknown name quietly gives a new default style,
        /// whereas Unity also finds the built-in styles such as button by name and logs a warning
        /// for an unknown one.
        /// </summary>
        public GUIStyle GetStyle(string name)
        {
            foreach (GUIStyle s in customStyles) if (s.name == name) return s;
            return new GUIStyle();
        }
    }
}
