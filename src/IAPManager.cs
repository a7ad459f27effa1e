/*
 * Connects the game to in-app purchasing through a static purchase manager that every IAPManager
 * instance shares; the first Awake creates it and later ones reuse it. Awake hooks the purchase
 * and restore events, starts the manager and loads the product list. When the manager is not yet
 * initialized, loading, purchasing and restoring wait for its initialized event. A successful
 * purchase is matched to its description by product id, then awarded to the local player, saved,
 * logged and confirmed in a native alert. Failures show an alert and log an analytics event.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;
using Item;

public class IAPManager : SingletonBehaviour{
	
	/// <summary>
	/// Store products from the last successful request; null until they arrive, and cleared again
	/// by each Reload.
	/// </summary>
	private List<PurchasableProduct> products;
	
	/// <summary>
	/// Static, so it outlives this object; a later Awake finds it non-null and reuses it instead of
	/// creating another.
	/// </summary>
	public static PurchaseManager purchaseManager;
	
	public static IAPManager instance{
		get{ return GetInstance<IAPManager>(); }
	}
	
	public List<IAPDescription> iapDescriptions{
		get{ return purchaseManager.iapDescriptions; }
	}
	
	/// <summary>
	/// Kept per instance, so unfulfilled purchases are handled once, after the first product list
	/// this instance receives.
	/// </summary>
	private bool unfulfilledProductsHandled = false;
	
	private void Awake(){
		RegisterInstance();
		if( purchaseManager == null ){
			purchaseManager = PurchaseManager.CreatePurchaseManager();
		}
		
		// Handlers are attached before Start so no event raised during start-up is missed.
		purchaseManager.purchaseSuccessful += OnPurchaseSuccessful;
		purchaseManager.purchaseFailed += OnPurchaseFailed;
		purchaseManager.purchaseCancelled += OnPurchaseCancelled;
		purchaseManager.receiptValidationSuccessful += OnReceiptValidationSuccessful;
		purchaseManager.receiptValidationFailed += OnReceiptValidationFailed;
		purchaseManager.restorePurchaseSuccessful += OnRestorePurchaseSuccessful;
		purchaseManager.restorePurchaseFailed += OnRestorePurchaseFailed;
		
		purchaseManager.Start();
		Reload();
	}
	
	public void Reload(){
		// Clearing first makes AreProductsLoaded answer false until the new request replies.
		products = null;
		if( purchaseManager.IsInitialized() ){
			LoadProducts();
		}else{
			// OnInitialized removes itself when it fires, and loads products only if
			// initialization succeeded.
			purchaseManager.initialized += OnInitialized;
			InitializePurchaseManager();
		}
	}

	public void PurchaseProduct( IAPDescription iapDescription ){
		if( purchaseManager.IsInitialized() ){
			purchaseManager.PurchaseProduct(iapDescription, 1);
		}else{
			// The variable is declared as null first so the delegate body can refer to it. The
			// delegate removes itself before purchasing, so one initialization report triggers
			// exactly one purchase.
			System.Action<bool> onInitialised = null;
			onInitialised = delegate(bool success) {
				purchaseManager.initialized -= onInitialised;
				purchaseManager.PurchaseProduct(iapDescription, 1);
			};
			purchaseManager.initialized += onInitialised;
			InitializePurchaseManager();
		}
	}
	
	public void RestorePurchases(){
		// On platforms without restore support the call does nothing, and no alert or analytics
		// event follows.
		if( purchaseManager.SupportRestorePurchase() ){
			if( purchaseManager.IsInitialized() ){
				purchaseManager.RestorePurchase();
			}else{
				System.Action<bool> onInitialised = null;
				onInitialised = delegate(bool success) {
					purchaseManager.initialized -= onInitialised;
					purchaseManager.RestorePurchase();
				};
				purchaseManager.initialized += onInitialised;
				InitializePurchaseManager();
			}
		}
	}
	
	private void InitializePurchaseManager(){
		// Initialization takes the public key held by MainController.
		purchaseManager.Initialize( MainController.instance.androidAppPublicKey );
	}
	
	private void OnInitialized( bool success ){
		purchaseManager.initialized -= OnInitialized;
		if( success ){
			LoadProducts();
		}
	}
	
	private void LoadProducts(){
		// Without product-list support nothing is requested, and AreProductsLoaded still answers
		// true.
		if( purchaseManager.SupportPurchasableProducts() ){
			// Old listeners are removed before new ones are added, so repeated loads never stack
			// duplicate handlers on one request.
			RemoveRequestPurchasableProductsListeners();
			purchaseManager.purchasableProductsReceived += OnPurchasablePorductsReceived;
			purchaseManager.requestPurchasableProductsFailed += OnRequestPurchasablePorductsFailed;
			purchaseManager.RequestPurchasableProducts( purchaseManager.GetAllSkuIds() );
		}
	}
	
	public bool SupportPurchasableProducts(){
		return purchaseManager.SupportPurchasableProducts();
	}
	
	public bool AreProductsLoaded(){
		// For example, on a platform without product lists this returns true even though products
		// stays null.
		return purchaseManager.SupportPurchasableProducts() ? (products != null) : true;
	}
	
	/// <summary>
	/// Stops the shared manager and detaches every handler this class added, so its events no
	/// longer reach a destroyed object.
	/// </summary>
	void OnDestroy(){
		RemoveInstance();
		purchaseManager.Stop();
		RemoveRequestPurchasableProductsListeners();
		purchaseManager.initialized -= OnInitialized;
		purchaseManager.purchaseSuccessful -= OnPurchaseSuccessful;
		purchaseManager.purchaseFailed -= OnPurchaseFailed;
		purchaseManager.purchaseCancelled -= OnPurchaseCancelled;
		purchaseManager.receiptValidationSuccessful -= OnReceiptValidationSuccessful;
		purchaseManager.receiptValidationFailed -= OnReceiptValidationFailed;
		purchaseManager.restorePurchaseSuccessful -= OnRestorePurchaseSuccessful;
		purchaseManager.restorePurchaseFailed -= OnRestorePurchaseFailed;
	}
	
	private void RemoveRequestPurchasableProductsListeners(){
		purchaseManager.purchasableProductsReceived -= OnPurchasablePorductsReceived;
		purchaseManager.requestPurchasableProductsFailed -= OnRequestPurchasablePorductsFailed;
	}
	
	private void OnPurchasablePorductsReceived( List<PurchasableProduct> products ){
		// Both outcome listeners are dropped, so each request is answered once.
		RemoveRequestPurchasableProductsListeners();
		this.products = products;
		
		// handle unfulfilled purchases, if hasn't already been done
		if( !unfulfilledProductsHandled ){
			unfulfilledProductsHandled = true;
			purchaseManager.HandleUnfulfilledProducts();
		}
	}
	
	/// <summary>
	/// products stays null, so AreProductsLoaded remains false until a later Reload succeeds.
	/// </summary>
	private void OnRequestPurchasablePorductsFailed( string error ){
		RemoveRequestPurchasableProductsListeners();
	}
	
	public IAPDescription FindIapDescription( string skuId ){
		// Linear search; the first description with a matching SKU wins, and null means no match.
		foreach( IAPDescription iapDescription in iapDescriptions ){
			if( iapDescription.skuId == skuId ){
				return iapDescription;
			}
		}
		return null;
	}
	
	public PurchasableProduct FindPurchasableProduct( string skuId ){
		// Returns null before products arrive, which skips revenue tracking for a purchase made
		// that early.
		if( products != null ){
			foreach( PurchasableProduct product in products ){
				if( product.productIdentifier == skuId ){
					return product;
				}
			}
		}
		return null;
	}
	
	private void OnPurchaseSuccessful( PurchaseReceipt receipt ){
		// A receipt for an unknown product id is ignored: nothing is awarded, logged or shown.
		IAPDescription iapDescription = FindIapDescription( receipt.productId );
		if( iapDescription != null ){
			AwardPurchase( iapDescription );
			// As in every analytics call here, the parameter is added before LogEvent is called.
			AnalyticsManager.AddEventParam( "IAPId", iapDescription.id.ToString() );
			AnalyticsManager.LogEvent("PurchaseIAPSucceeded");
			PurchasableProduct purchasableProduct = FindPurchasableProduct( iapDescription.skuId );
			if( purchasableProduct != null ){
				// Revenue is reported only when both the store product and the tracking service
				// are available.
				if( HasOffersAccess.initialized ){
					HasOffersAccess.MeasureActionWithRevenue(
						"purchase",
						purchasableProduct.price,
						purchasableProduct.currencyCode,
						receipt.transactionId,
						purchasableProduct.title,
						receipt.transactionState,
						receipt.receiptData,
						receipt.signature
					);
				}
			}
			
			// The localized item name is set as the "item" replacement before the confirmation
			// text is looked up.
			if( iapDescription.name != null ){
				LocalizationUtils.SetReplacementText( "item", LocalizationUtils.Get( iapDescription.name ) );
			}
			MainController.instance.platform.showNativeAlert( LocalizationUtils.Get( "ThankYou" ), LocalizationUtils.Get( "ItemHaveBeenAdded" ), new string[]{ LocalizationUtils.Get( "OK" ) } );
		}
	}
	
	private void AwardPurchase( IAPDescription iapDescription ){
		// The purchase's own item goes in first. AddItem may drop it if the player already holds
		// that item's limit.
		BaseItem purchasedItem = iapDescription.CreateItem();
		MainController.instance.localPlayer.AddItem( purchasedItem );

		foreach( Description itemDescription in iapDescription.itemDescriptions ){
			// Null entries are skipped. An entry whose ConsumeItem returns false is granted as a
			// new item instead.
			if( itemDescription != null && !itemDescription.ConsumeItem( MainController.instance.localPlayer ) ){
				BaseItem item = itemDescription.CreateItem();
				MainController.instance.localPlayer.AddItem( item );
			}
		}
		// Saved once, after every item has been granted.
		MainController.instance.SaveGame();
	}
	
	private void OnReceiptValidationSuccessful( PurchaseReceipt receipt ){
		AnalyticsManager.LogEvent("PurchaseReceiptValidationSucceeded");
	}
	
	private void OnReceiptValidationFailed( string message, PurchaseReceipt receipt ){
		MainController.instance.platform.showNativeAlert( null, LocalizationUtils.Get( "There is a problem confirming your purchase. Please try again later." ), new string[]{ LocalizationUtils.Get( "OK" ) } );
		if( !string.IsNullOrEmpty( message ) ){
			AnalyticsManager.AddEventParam( "Message", message );
		}
		AnalyticsManager.LogEvent("PurchaseReceiptValidationFailed");
	}
	
	private void OnPurchaseFailed( string message ){
		MainController.instance.platform.showNativeAlert( null, LocalizationUtils.Get( "There is a problem processing your purchase. Please try again later." ), new string[]{ LocalizationUtils.Get( "OK" ) } );
		if( !string.IsNullOrEmpty( message ) ){
			AnalyticsManager.AddEventParam( "Message", message );
		}
		AnalyticsManager.LogEvent("PurchaseIAPFailed");
	}

	private void OnPurchaseCancelled( string message ){
		// do nothing
	}
	
	private void OnRestorePurchaseFailed( string message ){
		MainController.instance.platform.showNativeAlert( null, LocalizationUtils.Get( "There is a problem restoring your purchase. Please try again later." ), new string[]{ LocalizationUtils.Get( "OK" ) } );
		if( !string.IsNullOrEmpty( message ) ){
			AnalyticsManager.AddEventParam( "Message", message );
		}
		AnalyticsManager.LogEvent("RestorePurchaseFailed");
	}
	
	private void OnRestorePurchaseSuccessful(){
		AnalyticsManager.LogEvent("RestorePurchaseSucceeded");
	}
}
