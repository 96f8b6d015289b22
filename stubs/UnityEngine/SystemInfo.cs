// Stand-in for the UnityEngine engine API (SystemInfo): fixed plain values.
namespace UnityEngine
{
	/// <summary>
	/// Every value is fixed in this stub, whatever the machine; Unity reports the real device.
	/// </summary>
	public sealed class SystemInfo
	{
		public static string deviceModel { get { return "PC"; } }
		public static string deviceName { get { return "stand-in"; } }
		public static string operatingSystem { get { return "Windows 7 Service Pack 1 (6.1.7601) 64bit"; } }
		public static int processorCount { get { return 4; } }
		public static int systemMemorySize { get { return 8192; } }
		public static string graphicsDeviceName { get { return "none"; } }
		public static int graphicsMemorySize { get { return 1024; } }
		public static int graphicsShaderLevel { get { return 30; } }
		public static int graphicsPixelFillrate { get { return 10000; } }
	}
}
