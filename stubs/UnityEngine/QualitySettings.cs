// Stand-in for the UnityEngine engine API (QualitySettings): kept values only.
namespace UnityEngine
{
    public static class QualitySettings
    {
        static int level = 3;
        public static int antiAliasing;
        public static int vSyncCount = 1;
        public static float shadowDistance = 150f;

        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    }
}
