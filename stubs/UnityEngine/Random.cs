// Stand-in for the Unity engine: the random number helpers.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		// Inclusive of both ends for floats; the upper bound excluded for ints, as the engine does.
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

		public static float value => (float)rng.NextDouble();
	}
}
