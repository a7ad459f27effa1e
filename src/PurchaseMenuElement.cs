using UnityEngine;

/// <summary>
/// A part of a menu that sells things.
/// </summary>
public class PurchaseMenuElement : MenuElement
{
	/// <summary>
	/// Null when the menu does not sell things.
	/// </summary>
	public PurchaseMenuBase purchaseMenuBase
	{
		get
		{
			return this.menuBase as PurchaseMenuBase;
		}
	}
}
