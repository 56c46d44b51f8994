// Plain stand-in for the game engine (UnityEngine): the immediate GUI. Each control is recorded for the host
// (Host.Drawn) with its rectangle in pixels from the top left; buttons and toggles answer a press inside it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ImagePosition { ImageLeft, ImageAbove, ImageOnly, TextOnly }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize = 14;
        public float fixedWidth, fixedHeight;
        public bool stretchWidth, stretchHeight, richText, wordWrap;
        public ImagePosition imagePosition;
        public TextAnchor alignment;
        public RectOffset border, padding, overflow;
        public GUIStyleState normal = new GUIStyleState();
        public static implicit operator GUIStyle(string styleName) { return new GUIStyle(); }
    }

    public class GUISkin
    {
        public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle();
        public GUIStyle verticalScrollbar = new GUIStyle(), verticalScrollbarThumb = new GUIStyle();
    }

    public struct Drawn
    {
        public string Kind, Text;
        public Rect Rect;
        public override string ToString() { return Kind + " " + Rect + (string.IsNullOrEmpty(Text) ? "" : " \"" + Text + "\""); }
    }

    public static class GUI
    {
        internal static readonly Stack<Vector2> groups = new Stack<Vector2>();
        public static GUISkin skin = new GUISkin();
        public static bool enabled = true;

        public static void Box(Rect position, string text) { Draw("Box", position, text); }
        public static void Label(Rect position, string text) { Draw("Label", position, text); }
        public static void DrawTexture(Rect position, Texture image) { Draw("Texture", position, image == null ? null : image.name); }

        public static bool Button(Rect position, string text, GUIStyle style = null)
        {
            return Draw(enabled ? "Button" : "Button(off)", position, text) && enabled;
        }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            return Draw(value ? "Toggle[x]" : "Toggle[ ]", position, text) != value;
        }

        public static void BeginGroup(Rect position) { groups.Push(Offset(position)); }
        public static void EndGroup() { groups.Pop(); }

        static Vector2 Offset(Rect r)
        {
            Vector2 o = groups.Count > 0 ? groups.Peek() : new Vector2(0, 0);
            return new Vector2(o.x + r.x, o.y + r.y);
        }

        /// <summary>Records the control; true when the pointer went down inside it this frame.</summary>
        static bool Draw(string kind, Rect r, string text)
        {
            Vector2 o = Offset(r);
            Rect at = new Rect(o.x, o.y, r.width, r.height);
            Host.Drawn.Add(new Drawn { Kind = kind, Rect = at, Text = text });
            return Input.GetMouseButtonDown(0) && at.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        }
    }

    public class GUILayoutOption
    {
        internal float width, height;
    }

    /// <summary>Stacks its controls down the current group, each as high as its wrapped text.</summary>
    public static class GUILayout
    {
        static float top, width;

        public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption { height = height }; }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            top = 0;
            width = options.Max(o => o.width);
            return scrollPosition;
        }

        public static void EndScrollView() { }

        public static bool Button(string text, GUIStyle style)
        {
            float line = GUI.skin.label.fontSize * 1.2f;
            float height = line * System.Math.Max(1, (int)System.Math.Ceiling(text.Length * GUI.skin.label.fontSize * 0.5f / width));
            top += height;
            return GUI.Button(new Rect(0, top - height, width, height), text, style);
        }
    }
}
