// Stand-in for the UnityEngine engine API (Debug): logs go to standard error; drawing is a no-op.
using System;

namespace UnityEngine
{
	public sealed class Debug
	{

		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}
}
