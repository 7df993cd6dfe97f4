// Stand-in for UnityEngine.Random: Unity's rules (int Range excludes max, float Range includes both) over a System.Random.
namespace UnityEngine
{
	public static class Random
	{
		// The setting BUMBO_SEED (a number) makes a run repeatable; without it each start differs.
		static System.Random rng = int.TryParse(System.Environment.GetEnvironmentVariable("BUMBO_SEED"), out int seed) ? new System.Random(seed) : new System.Random();

		public static void InitState(int seed) { rng = new System.Random(seed); }

		// [0, 1], both ends included as in Unity.
		public static float value => (float)(rng.Next() / (double)(int.MaxValue - 1));

		public static float Range(float min, float max) => min + (max - min) * value;

		// max excluded; max <= min gives min (or (max, min] when max < min, as Unity).
		public static int Range(int min, int max) => max == min ? min : min + (int)(rng.NextDouble() * ((long)max - min));
	}
}
