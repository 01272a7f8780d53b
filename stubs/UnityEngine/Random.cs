// Stand-in for Unity's UnityEngine.Random (value helper), written from the game's calls and Unity's documented behaviour.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		// 0 to 1, both included.
		public static float value { get { return rng.Next(0x1000001) / (float)0x1000000; } }

		// min included, max included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// min included, max excluded; min when they are equal; (max, min] when max < min.
		public static int Range(int min, int max)
		{
			if (min < max) return min + rng.Next(max - min);
			if (min > max) return min - rng.Next(min - max);
			return min;
		}
	}
}
