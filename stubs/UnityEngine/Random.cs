// Stand-in for the UnityEngine engine API (Random): seeded, so two runs give the same numbers.
namespace UnityEngine
{
	public sealed class Random
	{
		static System.Random rng = new System.Random(12345);
		static int s = 12345;

		public static int seed { get { return s; } set { s = value; rng = new System.Random(value); } }

		/// <summary>Float in [min, max] inclusive.</summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		/// <summary>Int in [min, max) exclusive, as in Unity; min when max &lt;= min.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float RandomRange(float min, float max) { return Range(min, max); }
		public static int RandomRange(int min, int max) { return Range(min, max); }
	}
}
