using UnityEngine;
using Powerups;

/// <summary>
/// Builds one shop button per in-shop powerup and works out the selection limit and discounted cost
/// from the multi-powerup upgrade.
/// </summary>
public class PowerupShopPanel : MonoBehaviour {

	UIGrid grid;
	UIDraggablePanel draggablePanel;

	/// <summary>
	/// Id of the upgrade that raises the selection limit and supplies the discount.
	/// </summary>
	public int multiPowerupUpgradeDescriptionId = 310;
	
	public GameObject powerupShopButton;
	
	
	void Start(){
		draggablePanel = GetComponent<UIDraggablePanel>();
		grid = GetComponentInChildren<UIGrid>();
		UIPanel panel = GetComponent<UIPanel>();
		
		// The clipping is stretched to the screen width before the buttons are laid out.
		Utils.NGUIUtils.SetUIPanelClippingWidthToScreenWidth(panel);
		
		PowerupDescription[] descriptions = PowerupGenerator.GetInShopPowerupDescriptions();
		for(int i = 0; i < descriptions.Length; i++){
			GameObject instance = Utils.GameObjectUtils.InstantiateGameObject(this.powerupShopButton, grid.transform);
			
			PowerupShopButton powerupShopButton = instance.GetComponent<PowerupShopButton>();
			powerupShopButton.parentShopPanel = this;
			powerupShopButton.SetPowerupDescription(descriptions[i]);
		}
		
		// Called after every button is created so that the grid and the scroll position take in
		// all of them.
		ResetPosition();
	}

	private void OnEnable() {
		AnalyticsManager.LogScreen("Select Booster Screen");
	}
	
	public void ResetPosition(){
		grid.Reposition();
		draggablePanel.ResetPosition();
	}

	public void DeselectAllPowerups(){
		PowerupShopButton[] powerupShopButtons = GetComponentsInChildren<PowerupShopButton>();

		foreach(PowerupShopButton powerupShopButton in powerupShopButtons){
			if(powerupShopButton.IsSelected()){
				powerupShopButton.Cancel();
			}
		}
	}


	/// <summary>
	/// Rebuilds the list from IsSelected, but IsSelected reads this same list, so buttons are
	/// checked after it has been cleared.
	/// </summary>
	public void RefreshSelectedPowerups(){
		MainGame.preselectedPowerups.Clear();

		PowerupShopButton[] powerupShopButtons = GetComponentsInChildren<PowerupShopButton>();
		foreach(PowerupShopButton powerupShopButton in powerupShopButtons){
			if(powerupShopButton.IsSelected()){
				MainGame.preselectedPowerups.Add(powerupShopButton.powerupDescription);
			}
		}
	}

	/// <summary>
	/// Selects the powerup to be bought.
	/// </summary>
	/// <returns><c>true</c>, if powerup was selected, <c>false</c> otherwise.</returns>
	/// <param name="powerupDescription">Powerup description.</param>
	public bool SelectPowerup(PowerupDescription powerupDescription){

		// The description is added without a duplicate check. TryToSelect already rejects powerups
		// that are selected.
		if(CanSelectMorePowerup() ){
			MainGame.preselectedPowerups.Add(powerupDescription);
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Determines whether this instance can select more powerups.
	/// </summary>
	/// <returns><c>true</c> if this instance can select more powerup; otherwise, <c>false</c>.</returns>
	public bool CanSelectMorePowerup(){
		return GetMaxPowerupSelectCount() > MainGame.preselectedPowerups.Count;
	}

	/// <summary>
	/// Gets the max powerup select count.
	/// </summary>
	/// <returns>The max powerup select count.</returns>
	public int GetMaxPowerupSelectCount(){
		// Without the upgrade, or when it has no multi-powerup component, only one powerup can be
		// selected.
		int maxPowerupSelectCount = 1;

		Upgrades.Upgrade multiPowerupUpgrade = MainController.instance.localPlayer.GetUpgrade(multiPowerupUpgradeDescriptionId);

		if(multiPowerupUpgrade != null){
			Upgrades.Descriptions.MultiPowerupUpgradeComponent multiPowerUpgradeComponent =
				multiPowerupUpgrade.GetLatestAppearingUpgradeComponent<Upgrades.Descriptions.MultiPowerupUpgradeComponent>();

			if(multiPowerUpgradeComponent != null){
				maxPowerupSelectCount = multiPowerUpgradeComponent.powerupCount;
			}

		}

		return maxPowerupSelectCount;

	}
	
	/// <summary>
	/// Purchases a powerup item from the shop.
	/// </summary>
	/// <returns>The powerup item.</returns>
	/// <param name="powerupDescription">Powerup description.</param>
	public Item.BaseItem PurchasePowerupItem(PowerupDescription powerupDescription){
		// The item is created first and is returned only if the purchase at the discounted cost
		// succeeds.
		Item.BaseItem powerupItem = powerupDescription.CreateItem();
		
		if(MainController.instance.localPlayer.PurchaseItem(powerupItem, GetPowerupCost(powerupDescription) ) ){
			return powerupItem;
		}
			
		return null;
	}
	
	/// <summary>
	/// Determines whether the player can afford the powerup item or not.
	/// </summary>
	/// <returns><c>true</c> if this instance can afford powerup item the specified powerupDescription; otherwise, <c>false</c>.</returns>
	/// <param name="powerupDescription">Powerup description.</param>
	public bool CanAffordPowerupItem(PowerupDescription powerupDescription){
		return MainController.instance.localPlayer.CanAffordCoins(GetPowerupCost(powerupDescription) );
	}

	/// <summary>
	/// Gets the powerup cost.
	/// </summary>
	/// <returns>The powerup cost.</returns>
	/// <param name="powerupDescription">Powerup description.</param>
	public int GetPowerupCost(PowerupDescription powerupDescription){
		// Percentage from 0 to 100. With no upgrade or no discount component, the full cost is
		// charged.
		float discountPercentage = 0;

		Upgrades.Upgrade multiPowerupUpgrade = MainController.instance.localPlayer.GetUpgrade(multiPowerupUpgradeDescriptionId);
		
		if(multiPowerupUpgrade != null){
			Upgrades.Descriptions.DiscountUpgradeComponent discountUpgradeComponent =
				multiPowerupUpgrade.GetLatestAppearingUpgradeComponent<Upgrades.Descriptions.DiscountUpgradeComponent>();
			
			if(discountUpgradeComponent != null){
				discountPercentage = discountUpgradeComponent.percentage;
			}
		}

		int originalCost = powerupDescription.cost;
		
		if(discountPercentage > 0){
			// The discount is rounded down, so the price is rounded up. For example, a cost of 75
			// at 10% loses floor(7.5)=7 and costs 68.
			return originalCost - Mathf.FloorToInt( (float)originalCost * discountPercentage / 100 );
		} else {
			return originalCost;
		}

	}
	
}
