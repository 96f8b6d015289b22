// Stand-in for the UnityEngine engine API (Time): a fixed step of 0.02 s a frame.
using System;

namespace UnityEngine
{
	public sealed class Time
	{
		static float scale = 1f, fixedAccum, frameDelta;
		static double clock, fixedClock, realClock;   // summed in double so that 50 frames make exactly 1 s
		static bool inFixed;

		public static float time { get { return (float)clock; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
		public static float smoothDeltaTime { get { return frameDelta; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		public static int frameCount { get; private set; }

		internal static void ResetClock()
		{
			clock = 0; fixedClock = 0; realClock = 0; frameDelta = 0f; fixedAccum = 0f; scale = 1f; fixedDeltaTime = 0.02f;
			frameCount = 0; inFixed = false;
		}

		internal static void BeginFrame()
		{
			frameCount++;
			// Each frame lasts exactly 0.02 s times timeScale in this stub, whatever the real
			// time; Unity measures the real frame time.
			frameDelta = 0.02f * scale;
			clock += 0.02 * scale;
			realClock += 0.02;
		}

		internal static void RunFixedSteps(Action step)
		{
			fixedAccum += frameDelta;
			while (fixedDeltaTime > 0f && fixedAccum >= fixedDeltaTime - 1E-05f)
			{
				fixedAccum -= fixedDeltaTime;
				fixedClock += fixedDeltaTime;
				inFixed = true;
				try { step(); } finally { inFixed = false; }
			}
		}
	}
}
