// Stand-in for the UnityEngine engine API (Screen, Resolution): a 1280x720 screen that shows nothing.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width, height, refreshRate;
	}

	public sealed class Screen
	{
		static int w = 1280, h = 720;

		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static bool showCursor { get; set; } = true;
		public static bool lockCursor { get; set; }
		public static Resolution currentResolution { get { return new Resolution { width = w, height = h, refreshRate = 60 }; } }
		public static Resolution[] resolutions
		{
			get { return new[] { new Resolution { width = 1280, height = 720, refreshRate = 60 }, new Resolution { width = 1920, height = 1080, refreshRate = 60 } }; }
		}
		internal static void Reset() { w = 1280; h = 720; showCursor = true; lockCursor = false; }
		/// <summary>
		/// The full-screen flag is ignored in this stub; Unity switches to or from full screen with
		/// it.
		/// </summary>
		public static void SetResolution(int width, int height, bool full) { w = width; h = height; }
	}
}
