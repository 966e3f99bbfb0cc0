// Stand-in for Unity's Random, seeded from GAME_SEED when that is set.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = Create();

		static System.Random Create()
		{
			int seed;
			string text = Environment.GetEnvironmentVariable("GAME_SEED");
			return int.TryParse(text, out seed) ? new System.Random(seed) : new System.Random();
		}

		internal static void Reseed()
		{
			generator = Create();
		}

		// min included, max excluded; min when max <= min.
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)generator.NextDouble() * (max - min);
		}

		public static float value
		{
			get { return (float)generator.NextDouble(); }
		}
	}
}
