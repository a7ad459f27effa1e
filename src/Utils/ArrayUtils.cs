/*
 * Small helpers for arrays and for sorting floats. IndexOf and Contains use Array.IndexOf's
 * default equality, giving -1 and false when the value is absent.
 */
using System;

namespace Utils
{
	public class ArrayUtils
	{
		public static int IndexOf<T>(T[] array, T value)
		{
			return Array.IndexOf(array, value);
		}

		public static bool Contains<T>(T[] array, T value)
		{
			return Array.IndexOf(array, value) >= 0;
		}

		/// <summary>
		/// Sorts ascending.
		/// </summary>
		public static int ComparerLowToHigh(float a, float b)
		{
			return a.CompareTo(b);
		}

		/// <summary>
		/// Sorts descending.
		/// </summary>
		public static int ComparerHighToLow(float a, float b)
		{
			return b.CompareTo(a);
		}
	}
}
