/*
 * Shop entry for a powerup IAP that fills the icon, name and description from the powerup and
 * stays hidden once the player owns it. From Start until it is destroyed, it listens for items
 * added to the player. When the matching powerup arrives, it hides itself and repositions the
 * parent grid.
 */
using UnityEngine;
using Item;
using Powerups;
using Utils;

/// <summary>
/// Entry for the coin shop menu list.
/// </summary>
public class PowerupShopEntry : IAPShopEntry
{   
    public UILabel nameLabel;
	public UILabel descriptionLabel;
    
    public PowerupDescription powerupDescription {
	    get {
	        return itemDescription as PowerupDescription;
	    }
	}
	
	public override void Start()
    {
        base.Start();
        
        MainController.instance.localPlayer.itemAdded += OnItemAdded;
    }
    
    private void OnDestroy()
    {   
        MainController.instance.localPlayer.itemAdded -= OnItemAdded;
    }
	
    public override void RefreshItemSpecificUI()
    {
        if (powerupDescription != null) {
            // Set the sprite
            if (powerupDescription.iconName != null) {
                iconSprite.spriteName = powerupDescription.iconName;
                iconSprite.MakePixelPerfect();
			}
			
			// Set the texts
            nameLabel.text = LocalizationUtils.Get(powerupDescription.name);   
            descriptionLabel.text = LocalizationUtils.Get(powerupDescription.descriptionText);
		}
    }
    
    public override void RefreshVisibility()
    {
        // Reads the id through powerupDescription, so itemDescription must be a PowerupDescription
        // by the time Refresh runs.
        if (MainController.instance.localPlayer.OwnsItem(powerupDescription.id)) {
            gameObject.SetActive(false);
            return;   
        }
        gameObject.SetActive(true);
    }
    
    private void OnItemAdded(BaseItem item)
    {
        // Compares description references, not ids.
        if (item.description == itemDescription) {
            MainController.instance.localPlayer.itemAdded -= OnItemAdded;
            gameObject.SetActive(false);
            
            Grid grid = NGUITools.FindInParents<Grid>(gameObject);
            if (grid != null) {
                grid.Reposition();
            }
        }
    }
}
