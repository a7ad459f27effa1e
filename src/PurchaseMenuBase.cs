using UnityEngine;

/// <summary>
/// A menu that sells things: the sound of a purchase and the pop-up shown when coins are short.
/// </summary>
public class PurchaseMenuBase : MenuBase
{
	public AudioClip defaultBuyAudioClip;

	public MenuBase notEnoughCoinsMenu;

	public void ShowNotEnoughCoinsMenu()
	{
		if(this.notEnoughCoinsMenu != null)
		{
			this.ActivateNextMenu(this.notEnoughCoinsMenu);
		}
	}
}
