// Stand-in for the UnityEngine engine API (GUI, immediate-mode interface): draws nothing; a button is pressed by the host's PressGuiButton.
namespace UnityEngine
{
    public enum ScaleMode { ScaleToFit = 2 }

    public static class GUI
    {
        public static Color color = Color.white;

        static GUISkin defaultSkin;
        public static GUISkin skin
        {
            get { return defaultSkin ?? (defaultSkin = new GUISkin()); }
            set { defaultSkin = value; }
        }

        // True once for the button whose text the host asked to press.
        internal static bool Pressed(string text)
        {
            if (text == null || Engine.pendingGuiButton == null || text != Engine.pendingGuiButton) return false;
            Engine.pendingGuiButton = null;
            return true;
        }

        public static bool Button(Rect position, string text) { return Pressed(text); }

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }

        public static void Box(Rect position, string text) { }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
    }
}
