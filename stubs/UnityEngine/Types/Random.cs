// Stand-in for the Unity engine's Random (a seeded System.Random, fixed default seed so runs repeat).
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random rng = new System.Random(0);

		public static void InitState(int seed)
		{
			rng = new System.Random(seed);
		}

		public static int Range(int min, int max)
		{
			return max > min ? rng.Next(min, max) : min;
		}

		public static float Range(float min, float max)
		{
			// Unity's float Range can return max, but NextDouble stays below 1, so max is never
			// returned here.
			return min + (max - min) * (float)rng.NextDouble();
		}

		public static float value { get { return (float)rng.NextDouble(); } }

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = rng.NextDouble() * 2.0 * System.Math.PI;
				double radius = System.Math.Sqrt(rng.NextDouble());
				return new Vector2((float)(radius * System.Math.Cos(angle)), (float)(radius * System.Math.Sin(angle)));
			}
		}
	}
}
