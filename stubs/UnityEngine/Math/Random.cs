// Stand-in for Unity's Random (math only, not the engine).
namespace UnityEngine
{
	/// <summary>
	/// Backed by a System.Random, so InitState makes a run repeatable. The sequence
	/// differs from Unity's generator; only the ranges and edge rules match.
	/// </summary>
	public static class Random
	{
		const int Steps = 1 << 24;
		static System.Random s_Rng = new System.Random();

		public static void InitState(int seed)
		{
			s_Rng = new System.Random(seed);
		}

		/// <summary>Uniform in 0..1, both ends included.</summary>
		public static float value => s_Rng.Next(0, Steps + 1) / (float)Steps;

		/// <summary>Uniform between min and max, both ends included; order does not matter.</summary>
		public static float Range(float min, float max)
		{
			double t = s_Rng.Next(0, Steps + 1) / (double)Steps;
			return (float)(min + (max - (double)min) * t);
		}

		/// <summary>
		/// min included, max excluded. Equal bounds give min; when min is greater than max the
		/// result is in (max, min].
		/// </summary>
		public static int Range(int min, int max)
		{
			if (min < max) return (int)(min + s_Rng.NextInt64((long)max - min));
			if (min > max) return (int)(min - s_Rng.NextInt64((long)min - max));
			return min;
		}
	}
}
