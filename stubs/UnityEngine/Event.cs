// Stand-in for the UnityEngine engine API (Event, EventType): the current interface event; the stand-in only ever has a repaint event.
namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8 }

    public class Event
    {
        static Event repaint = new Event();

        public static Event current { get { return repaint; } }

        public EventType type = EventType.Repaint;
        public KeyCode keyCode = KeyCode.None;
        public Vector2 delta;
        public int button;
        public bool shift;

        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
        public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp; } }
    }
}
