// Stand-in for UnityEngine.Random: seeded, repeatable numbers (int Range excludes max, float Range includes it).
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random numbers = new System.Random(0);

		public static void InitState(int seed) { numbers = new System.Random(seed); }

		[Obsolete]
		public static int seed { set { InitState(value); } }

		// 0 to 1, both ends included.
		public static float value { get { return numbers.Next(16777217) / 16777216f; } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		// min <= n < max; with min > max, max < n <= min; with min == max, min.
		public static int Range(int min, int max)
		{
			if (min < max) return (int)(min + numbers.NextInt64((long)max - min));
			if (min > max) return (int)(min - numbers.NextInt64((long)min - max));
			return min;
		}

		[Obsolete]
		public static int RandomRange(int min, int max) { return Range(min, max); }
	}
}
