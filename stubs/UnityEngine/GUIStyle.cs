// Stand-in for the UnityEngine engine API (GUIStyle, GUIStyleState, GUIContent, GUISkin, TextAnchor): style values kept, nothing drawn.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft = 0, MiddleCenter = 4 }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIContent
    {
        public string text;

        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment = TextAnchor.UpperLeft;

        // A plain fixed-width estimate: 8 pixels a character, one 20-pixel line.
        public Vector2 CalcSize(GUIContent content)
        {
            return new Vector2((content == null || content.text == null ? 0 : content.text.Length) * 8f, 20f);
        }
    }

    public class GUISkin : Object
    {
        readonly System.Collections.Generic.Dictionary<string, GUIStyle> styles = new System.Collections.Generic.Dictionary<string, GUIStyle>();

        public GUIStyle GetStyle(string styleName)
        {
            GUIStyle s;
            if (!styles.TryGetValue(styleName, out s)) styles[styleName] = s = new GUIStyle();
            return s;
        }
    }
}
