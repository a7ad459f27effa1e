using UnityEngine;

namespace Utils
{
	public class MathUtils
	{
		public static int MaxInt2(int a, int b)
		{
			return a > b ? a : b;
		}

		public static int MinInt2(int a, int b)
		{
			return a < b ? a : b;
		}

		/// <summary>
		/// The value rounded down to a multiple of step, e.g. 372 with step 100 gives 300.
		/// </summary>
		public static int SnapToValue(float value, int step)
		{
			return Mathf.FloorToInt(value / step) * step;
		}
	}
}
