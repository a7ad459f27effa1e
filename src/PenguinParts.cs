/*
 * Shows and hides named child objects of a penguin model. Every call ends in setActiveOnPart,
 * which finds a descendant by name and toggles it, doing nothing when no such child exists.
 * HideAllExtraParts does this for the four names in ALL_EXTRA_PARTS.
 */
using UnityEngine;

public class PenguinParts
{
	public static string VACUUM = "vacuum";
	public static string LADYBUG = "ladybug";
	public static string ROCKET = "rocket";
	public static string ROCKET2 = "rocket2";
	/// <summary>
	/// The array copies the four strings above during type initialisation, so a new extra part
	/// needs adding here for HideAllExtraParts to cover it.
	/// </summary>
	public static string[] ALL_EXTRA_PARTS = new string[]{VACUUM, LADYBUG, ROCKET, ROCKET2};

	public static void HideAllExtraParts(GameObject penguin)
	{
		foreach (string partName in ALL_EXTRA_PARTS)
		{
			HidePart(penguin, partName);
		}
	}

	public static void ShowPart(GameObject penguin, string partName)
	{
		setActiveOnPart(penguin, partName, true);
	}

	public static void HidePart(GameObject penguin, string partName)
	{
		setActiveOnPart(penguin, partName, false);
	}

	public static void SetPartsVisible(GameObject penguin, string[] partNames, bool visible)
	{
		for (int i = 0; i < partNames.Length; i ++)
		{
			setActiveOnPart(penguin, partNames[i], visible);
		}
	}
	
	public static void setActiveOnPart(GameObject penguin, string partName, bool active)
	{
		GameObject descendant = Utils.GameObjectUtils.FindChildWithName(penguin, partName);
		if (descendant != null)
		{
			descendant.SetActive(active);
		}
	}
}
