// Stand-in for the UnityEngine engine API (Gizmos): editor drawing, no-ops.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
