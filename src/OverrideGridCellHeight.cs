/*
 * Per-child height that Grid.Reposition uses instead of its own cellHeight.
 */
using UnityEngine;

public class OverrideGridCellHeight : MonoBehaviour 
{
	public float cellHeight = 100f;
}
