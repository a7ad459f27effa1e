/*
 * Stacks the active children downwards in one column from y 0, in transform order or by name,
 * using each child's OverrideGridCellHeight when it has one.
 */
using UnityEngine;
using System.Collections.Generic;

public class Grid : MonoBehaviour
{
	public bool sortByName = false;
	public float cellHeight = 100f;

	
	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		
		foreach (Transform t in transform)
		{
			if (t.gameObject.activeSelf)
			{
				children.Add(t);
			}
		}
		
		if (sortByName)
		{
			// Uses culture-aware string.Compare, so "Item10" sorts before "Item2".
			children.Sort((Transform a, Transform b) => { return string.Compare(a.name, b.name); } );
		} 
		
		float pos = 0f;
		
		foreach (Transform t in children)
		{
			if (t.gameObject.activeSelf)
			{
				Vector3 v = t.localPosition;
				v.x = 0f;
				v.y = pos;
				t.localPosition = v;

				float thisCellHeight = cellHeight;
				OverrideGridCellHeight gridCellHeightOverride = t.GetComponent<OverrideGridCellHeight>();
				if (gridCellHeightOverride != null)
				{
					thisCellHeight = gridCellHeightOverride.cellHeight;
				}

				// E.g. heights 100, 40 and 100 put the children at y 0, -100 and -140.
				pos -= thisCellHeight;
			}
		}
	}
}
