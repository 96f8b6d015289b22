// Stand-in for the UnityEngine engine API (Event, EventType): the current interface event: the key or mouse button the host's driver pressed in this frame, else a repaint.
namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7 }

    public class Event
    {
        public static Event current
        {
            get
            {
                Event e = new Event();
                e.shift = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
                e.keyCode = Input.KeyDownThisFrame();
                if (e.keyCode != KeyCode.None) e.type = EventType.KeyDown;
                else for (int b = 2; b >= 0; b--) if (Input.GetMouseButtonDown(b)) { e.type = EventType.MouseDown; e.button = b; }
                return e;
            }
        }

        public EventType type = EventType.Repaint;
        public KeyCode keyCode = KeyCode.None;
        public Vector2 delta;
        public int button;
        public bool shift;

        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
        public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp; } }
    }
}
