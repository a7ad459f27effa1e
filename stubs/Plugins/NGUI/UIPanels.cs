// Stands in for NGUI's containers (UIRoot, UIPanel, UIDraggablePanel, UIGrid): the grid lays out its children; nothing scrolls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The top of a UI; it keeps its fixed height.</summary>
public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

/// <summary>A panel; its clip rectangle is centre in x, y and size in z, w.</summary>
public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

/// <summary>A scrolled panel; the stand-in does not scroll.</summary>
public class UIDraggablePanel : MonoBehaviour
{
	public void ResetPosition()
	{
	}

	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
	}
}

/// <summary>Lays its children out in cells: rows (Horizontal) or columns (Vertical) of maxPerLine, 0 for a single line.</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Orders the children by name rather than by their place.</summary>
	public bool sorted = false;
	/// <summary>Leaves out inactive children.</summary>
	public bool hideInactive = true;

	void Start()
	{
		Reposition();
	}

	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		foreach (Transform child in transform)
		{
			if (child && (!hideInactive || child.gameObject.activeInHierarchy))
				children.Add(child);
		}
		if (sorted)
			children.Sort((a, b) => string.Compare(a.name, b.name));
		int x = 0, y = 0;
		foreach (Transform child in children)
		{
			float depth = child.localPosition.z;
			child.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
