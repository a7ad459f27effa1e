// Stands in for Unity's engine (part: Random, seedable).
namespace UnityEngine
{
	/// <summary>Seedable random numbers: Range(int, int) excludes max, Range(float, float) and value include it.</summary>
	public static class Random
	{
		/// <summary>
		/// The fixed start seed 0 makes every run repeat the same numbers until InitState is
		/// called, unlike Unity, which picks its own start seed.
		/// </summary>
		static System.Random generator = new System.Random(0);
		static int seedValue;

		public static int seed
		{
			get { return seedValue; }
			set { InitState(value); }
		}

		public static void InitState(int seed)
		{
			seedValue = seed;
			generator = new System.Random(seed);
		}

		public static float value
		{
			get { return (float)(generator.Next(0, 0x1000001) / (double)0x1000000); }
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : min + generator.Next(max - min);
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do
					v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while (v.sqrMagnitude > 1f);
				return v;
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				Vector2 v;
				do
					v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
				while (v.sqrMagnitude > 1f);
				return v;
			}
		}
	}
}
