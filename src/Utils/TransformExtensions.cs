using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
	public static class TransformExtensions
	{
		/// <summary>
		/// Destroys every child at once, not at the end of the frame.
		/// </summary>
		public static void DestroyAllChildrenImmediate(this Transform transform)
		{
			List<GameObject> children = new List<GameObject>();
			foreach(Transform child in transform)
			{
				children.Add(child.gameObject);
			}
			foreach(GameObject child in children)
			{
				Object.DestroyImmediate(child);
			}
		}
	}
}
