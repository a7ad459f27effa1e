/*
 * Base for shop entries bound to one IAP. SetIAP stores the IAP description, store product and
 * item description, then Refresh lets a subclass decide visibility before filling the item UI,
 * price and reward banner. A click subscribes to the purchase manager's result events, shows the
 * loading overlay and starts the purchase. Each result handler removes the subscriptions and hides
 * the overlay, and disabling the entry also removes them.
 */
using UnityEngine;

public abstract class IAPShopEntry : MenuElement {
    
    public AudioClip buyAudioClip;
    
    public UILabel priceLabel;
    public UISprite iconSprite;
    public GameObject exclusiveBanner;
    
    // Link to the description of the associated IAP
    private IAPDescription iapDescription;
    
    // Link to the purchasableProduct of the associated IAP
    private PurchasableProduct purchasableProduct;   
    
    // Link to the description of the reward item
    protected Description itemDescription;
    
    public void SetIAP(IAPDescription iapDescription, PurchasableProduct purchasableProduct, Description itemDescription)
    {
        this.iapDescription = iapDescription;
        this.purchasableProduct = purchasableProduct;
        this.itemDescription = itemDescription;
        
        Refresh();
	}
    
    public virtual void Refresh()
    {
        RefreshVisibility();
        // A subclass may deactivate the entry in RefreshVisibility, and a hidden entry skips the
        // remaining UI updates.
        if (gameObject.activeSelf) {
            RefreshItemSpecificUI();
            RefreshPrice();
            RefreshRewardItemUI();   
        }
    }
    
    public virtual void RefreshItemSpecificUI() { }
    
    public virtual void RefreshVisibility() { }
    
    public void RefreshPrice()
    {
        // Without a store product or a formatted price, the label is hidden rather than emptied.
        if (purchasableProduct != null && purchasableProduct.formattedPrice != null) {
            priceLabel.text = purchasableProduct.formattedPrice;
        } else {
            priceLabel.gameObject.SetActive(false);
        }
	}
    
    private void RefreshRewardItemUI()
    {
        // This method only ever hides the banner, once the player owns the reward item; nothing
        // here shows it again.
        if (exclusiveBanner != null) {
            Description rewardItemDescription = iapDescription.GetRewardItem();
            if (rewardItemDescription != null) {
                if (MainController.instance.localPlayer.OwnsItem(rewardItemDescription)) {
                    exclusiveBanner.SetActive(false);
                }
            }
        }
    }
    
    private void AddListeners()
    {
        IAPManager.purchaseManager.purchaseSuccessful += OnPurchaseSuccessful;
        IAPManager.purchaseManager.purchaseFailed += OnPurchaseFailed;
        IAPManager.purchaseManager.purchaseCancelled += OnPurchaseCancelled;
    }
    
    private void RemoveListeners()
    {
        IAPManager.purchaseManager.purchaseSuccessful -= OnPurchaseSuccessful;
        IAPManager.purchaseManager.purchaseFailed -= OnPurchaseFailed;
        IAPManager.purchaseManager.purchaseCancelled -= OnPurchaseCancelled;
    }
    
    private void OnDisable()
    {
        RemoveListeners();
    }
    
    public void OnClick()
    {
        // Listeners are attached only when a purchase starts from this entry.
        AddListeners();
        
        menuBase.uiController.ShowLoadingOverlay();
        
        IAPManager.instance.PurchaseProduct(iapDescription);
        
        AnalyticsManager.AddEventParam("IAPId", iapDescription.id.ToString());
        AnalyticsManager.LogEvent("PurchaseIAPPress");
    }

	
	private void OnPurchaseSuccessful(PurchaseReceipt receipt)
    {   
        // Result events do not say which entry started the purchase, so the receipt's product id
        // is compared with this IAP's sku before the banner is updated.
        if (receipt.productId == iapDescription.skuId && gameObject.activeSelf) {
            RefreshRewardItemUI();
        }
        RemoveListeners();
        menuBase.uiController.HideLoadingOverlay();
        
        if (buyAudioClip != null) {
            NGUITools.PlaySound(buyAudioClip);
        }
    }

    private void OnPurchaseFailed(string message)
    {
        RemoveListeners();
        menuBase.uiController.HideLoadingOverlay();
    }
    
    private void OnPurchaseCancelled(string message)
    {
        RemoveListeners();
        menuBase.uiController.HideLoadingOverlay();
    }
}
