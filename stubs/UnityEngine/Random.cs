// Stand-in for UnityEngine.Random: a seedable generator backed by System.Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random sRandom = new System.Random();

		public static void InitState(int seed)
		{
			sRandom = new System.Random(seed);
		}

		// 0..1, both ends included.
		public static float value
		{
			get { return (float)(sRandom.Next(0, 16777217) / 16777216.0); }
		}

		// Float range: min and max both included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// Int range: min included, max excluded (min returned when they are equal);
		// with min > max the result lies in (max, min].
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return sRandom.Next(min, max);
			return (int)(min - (long)(sRandom.NextDouble() * ((long)min - max)));
		}
	}
}
