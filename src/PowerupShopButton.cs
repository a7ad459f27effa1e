using UnityEngine;
using System.Collections.Generic;
using Powerups;

public class PowerupShopButton : PurchaseMenuElement {

	/// <summary>
	/// The powerup.
	/// </summary>
	public PowerupDescription powerupDescription;

	public UILabel nameLabel;
	public UILabel costLabel;

	public GameObject priceField;

	public UISprite iconSprite;

	public UISprite buttonBackgroundSprite;
	
	public GameObject inventoryCount;
	public UILabel inventoryCountLabel;

	public string selectedSprite;

	public AudioClip buyAudioClip;
	public AudioClip selectAudioClip;
	public AudioClip cancelAudioClip;

	[HideInInspector]
	public PowerupShopPanel parentShopPanel;

	/// <summary>
	/// THe default button background sprite name
	/// </summary>
	private string defaultBackgroundSprite;

	/// <summary>
	/// Reference to the Local player.
	/// </summary>
	private LocalPlayer localPlayer;

	/// <summary>
	/// The owned powerup items.
	/// </summary>
	private List<Item.BaseItem> ownedPowerupItems;

//--------------------------------------------------------------------------------//
	private void Awake(){
		localPlayer = MainController.instance.localPlayer;
		defaultBackgroundSprite = buttonBackgroundSprite.spriteName;
	}

	public void OnEnable(){
		Refresh();
	}
	
	public void SetPowerupDescription(PowerupDescription powerupDescription){
		this.powerupDescription = powerupDescription;
		Refresh();
	}
	
	public void Refresh(){
		if(powerupDescription != null){
			nameLabel.text = powerupDescription.name.Get();
			
			costLabel.text = parentShopPanel.GetPowerupCost(powerupDescription).ToString();
			
			iconSprite.spriteName = powerupDescription.iconName;
			iconSprite.MakePixelPerfect();
			
			ownedPowerupItems = localPlayer.FindAllItems(powerupDescription.id);

			RefreshInventoryCount();
						
			if(IsSelected()){
				SetButtonBackgroundSprite(selectedSprite);
			} else {
				SetButtonBackgroundSprite(defaultBackgroundSprite);
			}

		}
	}

	public void RefreshInventoryCount(){
		int inventoryCountInt = ownedPowerupItems.Count;
		
		if(IsSelected() ){
			inventoryCountInt--;
		}

		if(inventoryCountInt > 0){
			inventoryCount.SetActive(true);
			inventoryCountLabel.text = inventoryCountInt.ToString();
		} else {
			inventoryCount.SetActive(false);
		}

		priceField.SetActive(inventoryCountInt == 0 && !IsSelected() );
	}

	public bool TryToSelect(){
		if(!IsSelected() && parentShopPanel.SelectPowerup(powerupDescription) ){
			SetButtonBackgroundSprite(selectedSprite);
			RefreshInventoryCount();
			return true;
		}

		return false;
	}

	public bool IsSelected(){
		return MainGame.preselectedPowerups.Contains(powerupDescription);
	}

	public bool IsAffordable(){
		return localPlayer.CanAffordItem(powerupDescription);
	}
	
	public bool CanPurchase(){
		return IsAffordable() && !localPlayer.OwnsItemWithDescriptionType<PowerupDescription>();
	}
	
	public void OnClick(){
		if(IsSelected()){
			Cancel();
			
			if(cancelAudioClip != null){
				NGUITools.PlaySound(cancelAudioClip);
			}
			
			
		} else if(ownedPowerupItems.Count > 0 ){
			if(TryToSelect() && selectAudioClip != null){
				NGUITools.PlaySound(selectAudioClip);
			}
			
		} else if (parentShopPanel.CanAffordPowerupItem(powerupDescription)){
			if(parentShopPanel.CanSelectMorePowerup()){
				Item.BaseItem powerupItem = parentShopPanel.PurchasePowerupItem(powerupDescription);
				
				if(powerupItem != null){
					#if SUPERPENGUIN_LOGGING_ON
						DebugOverlay.Log("PowerupShopButton.OnClick() " + powerupItem.description.ToString() + " sucessfully purchased.");
					#endif
					ownedPowerupItems.Add(powerupItem);
					TryToSelect();
					
					if(buyAudioClip != null){
						NGUITools.PlaySound(buyAudioClip);
					}
				} else {
					#if SUPERPENGUIN_LOGGING_ON
						DebugOverlay.Log("PowerupShopButton.OnClick() Failed to purchase " + powerupDescription.name );
					#endif
				}
				
				AnalyticsManager.AddEventParam("PowerupId", powerupDescription.id.ToString());
				AnalyticsManager.LogEvent("PurchaseBooster");
			}
		} else if (purchaseMenuBase != null){
			purchaseMenuBase.ShowNotEnoughCoinsMenu();
		}
	}
	
	public void Cancel(){
		if(IsSelected()){
			MainGame.preselectedPowerups.Remove(powerupDescription);
			SetButtonBackgroundSprite(defaultBackgroundSprite);
			RefreshInventoryCount();
		}
	}

	/// <summary>
	/// This function will change the sprite in the button background but will also change the button background shape to pixel perfect.
	/// It only seems to change to pixel perfect size when you set the sprite name however.
	/// </summary>
	/// <param name="spriteName">Name of the new background sprite for the button</param>
	private void SetButtonBackgroundSprite(string spriteName){
		buttonBackgroundSprite.spriteName = spriteName;
		buttonBackgroundSprite.MakePixelPerfect();
	}
}
