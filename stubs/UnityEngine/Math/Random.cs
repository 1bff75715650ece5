// Stand-in for UnityEngine.Random: seeded, repeatable numbers (int Range excludes max, float Range includes it).
using System;

namespace UnityEngine
{
	public static class Random
	{
		static int s_Seed;
		static System.Random s_Rng = new System.Random(0);

		public static void InitState(int seed)
		{
			s_Seed = seed;
			s_Rng = new System.Random(seed);
		}

		[Obsolete("Deprecated. Use InitState() function or Random.state property instead.")]
		public static int seed { get { return s_Seed; } set { InitState(value); } }

		// 0 to 1, both ends included.
		public static float value { get { return s_Rng.Next(16777217) / 16777216f; } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		// min <= n < max; with min > max, max < n <= min; with min == max, min.
		public static int Range(int min, int max)
		{
			if (min < max) return (int)(min + s_Rng.NextInt64((long)max - min));
			if (min > max) return (int)(min - s_Rng.NextInt64((long)min - max));
			return min;
		}

		[Obsolete("Use Random.Range instead")]
		public static float RandomRange(float min, float max) { return Range(min, max); }

		[Obsolete("Use Random.Range instead")]
		public static int RandomRange(int min, int max) { return Range(min, max); }
	}
}
