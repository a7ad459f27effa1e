/*
 * Builds the shop's entry grid from every IAPDescription in the database. It builds either
 * straight away or after the store returns its product list. OnEnable hides the linked entries.
 * When the purchase manager supports product lists or is not yet initialized, it shows the loading
 * animation, subscribes to three purchase-manager events and reloads the store, and the handlers
 * drop those subscriptions before building. CreateCoinShopEntries picks a prefab per description,
 * names and fills each entry, then re-shows the linked entries and repositions the grid. OnDisable
 * unsubscribes and destroys every IAPShopEntry below this object, so the next enable starts from
 * an empty grid.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;
using Powerups;

/// <summary>
/// Creates grid of coin shop entries from a list of IAPDescriptions and the respective list of PurchasableProducts.
/// </summary>
public class CoinShopMenu : MenuBase
{
	
	/// <summary>
	/// The prefab of a coin shop entry
	/// </summary>
	public PowerupShopEntry powerupShopEntryPrefab;
	
	public CoinShopEntry coinShopEntryPrefab;
	public CoinShopEntry coinShopBestValueEntryPrefab;
	public CoinShopEntry coinShopExlusiveRewardEntryPrefab;
   	
   	/// <summary>
   	/// Hidden while the shop waits for products and shown again once CreateCoinShopEntries has run.
   	/// </summary>
   	public GameObject[] linkedEntries;
   	
    public Grid coinShopEntryGrid;
    
    public UIDraggablePanel draggablePanel;
    
    public GameObject loadingAnimation;
	
	/// <summary>
	/// Loaded once in Awake and reused unfiltered on every enable; the products handler builds
	/// filtered copies instead of changing it.
	/// </summary>
	private List<IAPDescription> iapDescriptions;
	
	/// <summary>
	/// Unity runs OnEnable before Start, so an immediate build during the first enable calls
	/// ResetPosition while this is false; Start then performs that first layout.
	/// </summary>
	private bool started;

	private void Awake()
	{
		iapDescriptions = DescriptionDatabase.FindDescriptions<IAPDescription>();
	}
    
    private void Start()
    {
        started = true;
        ResetPosition();
    }
    
    private void OnEnable()
    {   
        foreach (var entry in linkedEntries)
        {
            entry.SetActive(false);  
        }
        
        AnalyticsManager.LogScreen("Coin Shop Screen");
        
        PurchaseManager purchaseManager = IAPManager.purchaseManager;
        
        // Waits when prices can be fetched or the store is not ready. Otherwise entries are built
        // with no products, which hides every price label.
        if (purchaseManager.SupportPurchasableProducts() || !purchaseManager.IsInitialized()) {
            // Wait for the products before constructing the shop entries
            loadingAnimation.SetActive(true);
            
            purchaseManager.purchasableProductsReceived += OnPurchasablePorductsReceived;
            purchaseManager.requestPurchasableProductsFailed += OnRequestPurchasablePorductsFailed;
            purchaseManager.initialized += OnInitialized;
            // The subscriptions are made before Reload, so an event raised during the call still
            // reaches these handlers.
            IAPManager.instance.Reload();
        } else {
            // Construct the shop entries immediately
            CreateCoinShopEntries(iapDescriptions, null);
        }
    }
    
    /// <summary>
    /// On success without product-list support, builds entries with no products. With support it
    /// keeps waiting for OnPurchasablePorductsReceived, whose subscription stays in place. On
    /// failure it drops all listeners, hides the loading animation and shows an alert.
    /// </summary>
    private void OnInitialized(bool success)
    {
        IAPManager.purchaseManager.initialized -= OnInitialized;
        
        if (success) {
            if (!IAPManager.purchaseManager.SupportPurchasableProducts()) {
                CreateCoinShopEntries(iapDescriptions, null);
            }
        } else {
            RemoveRequestPurchasableProductsListeners();
            loadingAnimation.SetActive(false);
            MainController.instance.platform.showNativeAlert(
                null, LocalizationUtils.Get("There is a problem accessing the store. Please try again later."),
                new string[] {
                    LocalizationUtils.Get("OK")
                });
        }
    }
    
    private void OnDisable()
    {
        // Covers the menu closing while a product request or initialization is still pending.
        RemoveRequestPurchasableProductsListeners();
        IAPManager.purchaseManager.initialized -= OnInitialized;
        
        // Dynamically destroy all created coin shop entries
        IAPShopEntry[] coinShopEntries = GetComponentsInChildren<IAPShopEntry>(true);
        // GetComponentsInChildren is called with true, so inactive entries are found and destroyed
        // too, for example powerup entries hidden by RefreshVisibility.
        foreach (var coinShopEntry in coinShopEntries)
        {
            Destroy(coinShopEntry.gameObject);    
        }
    }
    
    private void RemoveRequestPurchasableProductsListeners()
    {
        PurchaseManager purchaseManager = IAPManager.purchaseManager;
        purchaseManager.purchasableProductsReceived -= OnPurchasablePorductsReceived;
        purchaseManager.requestPurchasableProductsFailed -= OnRequestPurchasablePorductsFailed;
    }
    
    public void ResetPosition()
    {
        if (started) {
            coinShopEntryGrid.Reposition();
            draggablePanel.ResetPosition();
            // Fix gradient
            draggablePanel.SetDragAmount(0f, 0f, false);
        }
    }
    
    private void OnPurchasablePorductsReceived(List<PurchasableProduct> products)
    {
        RemoveRequestPurchasableProductsListeners();
        
        // Keeps only descriptions whose skuId matches a received product, in two parallel lists so
        // index i refers to the same IAP in both. Example: descriptions A, B, C with products for
        // A and C give [A, C] and [pA, pC].
        List<IAPDescription> descriptions = new List<IAPDescription>();
        List<PurchasableProduct> requestedProducts = new List<PurchasableProduct>();
        
        foreach (IAPDescription iapDescription in iapDescriptions) {
            PurchasableProduct product = FindPurchasableProduct(products, iapDescription.skuId);
            if (product != null) {
                descriptions.Add(iapDescription);
                requestedProducts.Add(product);
            }
        }
        
        CreateCoinShopEntries(descriptions, requestedProducts);
    }
    
    private void CreateCoinShopEntries(List<IAPDescription> iapDescriptions, List<PurchasableProduct> purchasableProducts)
    {
        // Listeners are removed here as well because this method is also reached from OnEnable and
        // OnInitialized, not only from the products handler.
        RemoveRequestPurchasableProductsListeners();  
        IAPManager.purchaseManager.initialized -= OnInitialized;
        loadingAnimation.SetActive(false);
        
        // Entries are named with consecutive numbers from 10, so three entries become 10, 11 and
        // 12. Two-digit names keep string order equal to numeric order up to 99.
        int entryNumber = 10;
                   
        for (int i=0; i<iapDescriptions.Count; i++)
        {
            var iapDescription = iapDescriptions[i];
            
            // Clone the gameObject
            var itemDescription = iapDescription.itemDescriptions[0];
            // Only the first item description of each IAP decides the entry type. An item that is
            // neither a coin pack nor a powerup creates no entry.
            if (itemDescription != null) {
                GameObject entryGameObject= null;
                IAPShopEntry coinShopEntry = null;
                
                if (itemDescription is CoinPackDescription) {
                    // Best value wins over a reward item when a coin pack has both.
                    if (iapDescription.bestValue) {
                        entryGameObject = GameObjectUtils.InstantiateGameObject(coinShopBestValueEntryPrefab.gameObject, coinShopEntryGrid.transform);
                    }else if (iapDescription.HasRewardItem()) {
                        entryGameObject = GameObjectUtils.InstantiateGameObject(coinShopExlusiveRewardEntryPrefab.gameObject, coinShopEntryGrid.transform);
                    } else {
                        entryGameObject = GameObjectUtils.InstantiateGameObject(coinShopEntryPrefab.gameObject, coinShopEntryGrid.transform);
                    }
                } else if (itemDescription is Powerups.PowerupDescription) {
                    entryGameObject = GameObjectUtils.InstantiateGameObject(powerupShopEntryPrefab.gameObject, coinShopEntryGrid.transform);
                }
                
                if (entryGameObject != null) {
                    entryGameObject.name = (entryNumber++).ToString();

                    coinShopEntry = entryGameObject.GetComponent<IAPShopEntry>();
                    if (coinShopEntry != null) {
                        PurchasableProduct recievedProduct = null;
                        // The product is taken by index. This lines up only because the products
                        // handler built both lists in the same order. With a null list, every
                        // entry gets a null product.
                        if (purchasableProducts != null && purchasableProducts.Count > i) {
                            recievedProduct = purchasableProducts[i];
                        }
                        coinShopEntry.SetIAP(iapDescription, recievedProduct, itemDescription);
                    }
                }
            }
        }
        
        foreach (var entry in linkedEntries)
        {
            entry.SetActive(true);  
        }
        
        ResetPosition();
    }
    
    /// <summary>
    /// Removes the product listeners and alerts the player. The initialized subscription is removed
    /// later, by OnInitialized, CreateCoinShopEntries or OnDisable.
    /// </summary>
    private void OnRequestPurchasablePorductsFailed(string error)
    {
        RemoveRequestPurchasableProductsListeners();
        MainController.instance.platform.showNativeAlert(
                null, LocalizationUtils.Get("There is a problem accessing the store. Please try again later."),
                new string[] {
                    LocalizationUtils.Get("OK")
                });
    }
    
    /// <summary>
    /// Linear search that returns the first product whose identifier equals skuId exactly, or null
    /// when none does.
    /// </summary>
    private PurchasableProduct FindPurchasableProduct(List<PurchasableProduct> products, string skuId)
    {
        foreach (PurchasableProduct product in products) {
            if (product.productIdentifier == skuId) {
                return product;
            }
        }
        return null;
    }
}
