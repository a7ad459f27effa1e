/*
 * Buys an extra life from the popup: with enough coins it either opens a confirmation menu or buys
 * at once, otherwise it plays the press sound and shows the not-enough-coins menu.
 */
using UnityEngine;

public class ExtraLifePopupMenuBuyButton : PurchaseMenuElement 
{	
	public ExtraLifePopupMenu extraLifePopupMenu;
	public MenuBase showConfirmationPopup;
	public AudioClip buttonPressSound;
	
	void OnClick()
	{
		LocalPlayer player = MainController.instance.localPlayer;
		int cost = extraLifePopupMenu.GetCost();
		
		if (player.CanAffordCoins(cost))
		{
			if (showConfirmationPopup != null)
			{
				// With a confirmation popup assigned, nothing is charged here; the purchase is
				// left to that menu.
				menuBase.ActivateNextMenu(showConfirmationPopup, true, false);
			}
			else
			{
				Item.BaseItem extraLifeItem = extraLifePopupMenu.inGameExtraLifeDescription.CreateItem();
				player.PurchaseItem(extraLifeItem, cost);
				
				menuBase.Deactivate();
				// Same completion call the cancel button makes, made only after the item is bought
				// and the popup closed.
				MainGame.instance.OnExtraLifePopupCompleted();
				
				if (purchaseMenuBase != null && purchaseMenuBase.defaultBuyAudioClip != null)
					NGUITools.PlaySound(purchaseMenuBase.defaultBuyAudioClip);
				
				// Logs the run distance passed through SnapToValue with 100 and the extra-life
				// count as parameters of the purchase event.
				AnalyticsManager.AddEventParam("Distance", Utils.MathUtils.SnapToValue(MainGame.instance.distance, 100).ToString());
				AnalyticsManager.AddEventParam("Count", MainGame.instance.extraLifeUsed.ToString());
				AnalyticsManager.LogEvent("IngameExtraLifePurchased");
			}
		}
		else
		{
			if (buttonPressSound != null)
				NGUITools.PlaySound(buttonPressSound);
			
			if (purchaseMenuBase != null)
				purchaseMenuBase.ShowNotEnoughCoinsMenu();
		}
	}
}
