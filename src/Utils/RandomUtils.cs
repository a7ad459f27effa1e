using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
	public class RandomUtils
	{
		/// <summary>
		/// A random element, or the default value when the array is empty.
		/// </summary>
		public static T PickRandomFromArray<T>(T[] array)
		{
			return array.Length > 0 ? array[Random.Range(0, array.Length)] : default(T);
		}

		public static T PickRandomFromArray<T>(List<T> list)
		{
			return list.Count > 0 ? list[Random.Range(0, list.Count)] : default(T);
		}

		public static float RangeFloat(float min, float max)
		{
			return Random.Range(min, max);
		}

		/// <summary>
		/// From min to max, max excluded.
		/// </summary>
		public static int RangeInt(int min, int max)
		{
			return Random.Range(min, max);
		}
	}
}
