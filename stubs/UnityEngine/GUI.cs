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
        public RectOffset(int left, int right, int top, int bottom) { }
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
        // The groups open, in screen pixels; a group clips what is in it.
        internal static readonly Stack<Rect> groups = new Stack<Rect>();
        // Set once a control has answered the press: the press is used up for the rest of the frame.
        internal static bool pressUsed;
        public static GUISkin skin = new GUISkin();
        public static bool enabled = true;

        public static void Box(Rect position, string text) { Draw("Box", position, text); }
        public static void Label(Rect position, string text) { Draw("Label", position, text); }
        public static void DrawTexture(Rect position, Texture image) { Draw("Texture", position, image == null ? null : image.name); }

        public static bool Button(Rect position, string text, GUIStyle style = null)
        {
            Rect at = Draw(enabled ? "Button" : "Button(off)", position, text);
            return enabled && Pressed(at);
        }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            return Pressed(Draw(value ? "Toggle[x]" : "Toggle[ ]", position, text)) != value;
        }

        public static void BeginGroup(Rect position) { groups.Push(OnScreen(position)); }
        public static void EndGroup() { groups.Pop(); }

        static Rect OnScreen(Rect r)
        {
            return groups.Count == 0 ? r : new Rect(groups.Peek().x + r.x, groups.Peek().y + r.y, r.width, r.height);
        }

        /// <summary>Records the control, and gives its rectangle on the screen.</summary>
        internal static Rect Draw(string kind, Rect r, string text)
        {
            Rect at = OnScreen(r);
            Host.Drawn.Add(new Drawn { Kind = kind, Rect = at, Text = text });
            return at;
        }

        /// <summary>True when the pointer went down inside the rectangle, and inside its group, this frame.</summary>
        static bool Pressed(Rect at)
        {
            Vector2 pointer = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            bool pressed = !pressUsed && Input.GetMouseButtonDown(0) && at.Contains(pointer) && (groups.Count == 0 || groups.Peek().Contains(pointer));
            pressUsed |= pressed;
            return pressed;
        }
    }

    public class GUILayoutOption
    {
        internal float width, height;
    }

    /// <summary>Stacks its controls down the current group, each as high as its wrapped text. A scroll view whose
    /// content was taller than it last frame gets a scrollbar at its right; dragging along the bar scrolls it.</summary>
    public static class GUILayout
    {
        static float top, width, scrolled;
        internal static float content;
        static Vector2 last;

        public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption { height = height }; }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            width = options.Max(o => o.width);
            float height = options.Max(o => o.height), bar = GUI.skin.verticalScrollbar.fixedWidth;
            Vector2 pointer = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            if (content > height)
            {
                width -= bar;
                Rect strip = GUI.Draw("Scrollbar", new Rect(width, 0, bar, height), null);
                if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0) && strip.Contains(last))
                    scrollPosition.y = System.Math.Clamp(scrollPosition.y + (pointer.y - last.y) * content / height, 0, content - height);
            }
            last = pointer;
            scrolled = scrollPosition.y;
            top = -scrolled;
            return scrollPosition;
        }

        public static void EndScrollView() { content = top + scrolled; }

        public static bool Button(string text, GUIStyle style)
        {
            float line = GUI.skin.label.fontSize * 1.2f;
            float height = line * System.Math.Max(1, (int)System.Math.Ceiling(text.Length * GUI.skin.label.fontSize * 0.5f / width));
            top += height;
            return GUI.Button(new Rect(0, top - height, width, height), text, style);
        }
    }
}
