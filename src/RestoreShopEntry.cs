/*
 * Restore-purchases button tied to one powerup by id. It is shown only when the store supports
 * restoring and the player does not yet own that powerup. It refreshes on enable and listens for
 * added items while enabled. A click subscribes to the restore result events, shows the loading
 * overlay and starts a restore, and either result removes those subscriptions and hides the
 * overlay.
 */
using UnityEngine;
using Item;
using Powerups;
using Utils;

public class RestoreShopEntry : MenuElement {
    
    // Link
    public int powerupDescriptionId;
    
    /// <summary>
    /// Filled from powerupDescriptionId on first read. With an id of 0 it keeps whatever was
    /// assigned in the inspector.
    /// </summary>
    public PowerupDescription _powerupDescription;
    
    public UILabel nameLabel;
    public UISprite iconSprite;
    
    void OnEnable()
    {
        Refresh();
        
        // OnDisable removes this handler, so each enable adds it once.
        MainController.instance.localPlayer.itemAdded += OnItemAdded;
    }
    
    public PowerupDescription powerupDescription {
	    get {
	        // Retried on every read while the lookup still returns null.
	        if (_powerupDescription == null && powerupDescriptionId != 0) {
	            _powerupDescription = DescriptionDatabase.FindDescription<PowerupDescription>(powerupDescriptionId);   
	        }
	        return _powerupDescription;
	    }
	}
    
    public void Refresh()
    {
        RefreshVisibility();
        // The label localizes the powerup name, then inserts it into the item placeholder of the
        // RestoreItem text.
        if (gameObject.activeSelf && powerupDescription != null) {
            // Set the sprite
            if (powerupDescription.iconName != null) {
                iconSprite.spriteName = powerupDescription.iconName;
                iconSprite.MakePixelPerfect();
            }
            
            LocalizationUtils.SetReplacementText("item", LocalizationUtils.Get(powerupDescription.name));
            nameLabel.text = LocalizationUtils.Get("RestoreItem");
        }
    }
    
    public void RefreshVisibility()
    {
        // An id of 0 or below skips the ownership check, leaving visibility up to store support
        // alone.
        if (!IAPManager.purchaseManager.SupportRestorePurchase() ||
            (powerupDescriptionId > 0 && MainController.instance.localPlayer.OwnsItem(powerupDescriptionId)))
        {
            gameObject.SetActive(false);   
        } else {
            gameObject.SetActive(true);   
        }
        
    }
    
        
    private void AddListeners()
    {
        IAPManager.purchaseManager.restorePurchaseSuccessful += OnRestorePurchaseSuccessful;
        IAPManager.purchaseManager.restorePurchaseFailed += OnRestorePurchaseFailed;
    }
    
    private void RemoveListeners()
    {
        IAPManager.purchaseManager.restorePurchaseSuccessful -= OnRestorePurchaseSuccessful;
        IAPManager.purchaseManager.restorePurchaseFailed -= OnRestorePurchaseFailed;
    }
    
    private void OnDisable()
    {
        RemoveListeners();
        MainController.instance.localPlayer.itemAdded -= OnItemAdded;
    }
    
    public void OnClick()
    {
        AddListeners();
        
        menuBase.uiController.ShowLoadingOverlay();
        
        IAPManager.instance.RestorePurchases();
        
        AnalyticsManager.LogEvent("RestorePurchasePress");
    }
    
    private void OnItemAdded(Item.BaseItem item)
    {
        // Deactivating the entry also runs OnDisable, which removes the restore listeners as well.
        if (item.description.id == powerupDescriptionId) {
            MainController.instance.localPlayer.itemAdded -= OnItemAdded;
            gameObject.SetActive(false);
        }
    }

	
	private void OnRestorePurchaseSuccessful()
    {
        RemoveListeners();
        menuBase.uiController.HideLoadingOverlay();
    }

    private void OnRestorePurchaseFailed(string message)
    {
        RemoveListeners();
        menuBase.uiController.HideLoadingOverlay();
    }
}
