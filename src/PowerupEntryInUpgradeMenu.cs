/*
 * Fills one powerup row with its icon, name and description, and hides the row if the local player
 * already owns the powerup. Clicking the row opens the owning upgrades menu's cash menu.
 */
using UnityEngine;
using Powerups;

public class PowerupEntryInUpgradeMenu : MenuElement {

	public UILabel nameLabel;
	public UILabel descriptionLabel;

	public UISprite iconSprite;

	public PowerupDescription powerupDescription;

	public void SetPowerup(PowerupDescription powerupDescription){
		this.powerupDescription = powerupDescription;
		
		if(MainController.instance.localPlayer.OwnsItem(powerupDescription.id) ){
			gameObject.SetActive(false);
		} else {
			if(powerupDescription.iconName != null){
				iconSprite.spriteName = powerupDescription.iconName;
				iconSprite.MakePixelPerfect();
			}
			
			nameLabel.text = powerupDescription.name.Get();
			descriptionLabel.text = powerupDescription.descriptionText.Get();
		}
	}

	/// <summary>
	/// The as-cast yields null when menuBase is not an UpgradesMenu, and OnClick relies on it being
	/// one.
	/// </summary>
	public UpgradesMenu upgradesMenu{
		get{
			return menuBase as UpgradesMenu;
		}
	}
	
	private void OnClick(){
		menuBase.ActivateNextMenu(upgradesMenu.cashMenu, true);
	}

}
