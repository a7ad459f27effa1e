using UnityEngine;

namespace Utils
{
	public class QuaternionUtils
	{
		/// <summary>
		/// The rotation looking along forward, or the fallback when forward has no length.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 up, Quaternion fallback)
		{
			if(forward.sqrMagnitude < 1e-8f)
			{
				return fallback;
			}
			return Quaternion.LookRotation(forward, up);
		}
	}
}
