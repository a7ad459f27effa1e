using System.Collections.Generic;

/// <summary>
/// The Google Play store through the billing plugin, which checks each purchase's signature with
/// the key given to Initialize, so a purchase it reports counts as validated. Coin packs are
/// consumed when delivered, so they can be bought again; other products stay owned and are
/// delivered again by a restore.
/// </summary>
public class GooglePlayPurchaseManager : PurchaseManager
{
	private bool billingSupported;

	private bool restoring;

	public override void Start()
	{
		InAppBilling.billingSupportedEvent += OnBillingSupported;
		InAppBilling.billingNotSupportedEvent += OnBillingNotSupported;
		InAppBilling.queryProductsSucceededEvent += OnQueryProductsSucceeded;
		InAppBilling.queryProductsFailedEvent += OnQueryProductsFailed;
		InAppBilling.queryPurchasesSucceededEvent += OnQueryPurchasesSucceeded;
		InAppBilling.queryPurchasesFailedEvent += OnQueryPurchasesFailed;
		InAppBilling.purchaseSucceededEvent += OnPurchaseSucceeded;
		InAppBilling.purchaseFailedEvent += OnPurchaseFailed;
		InAppBilling.purchaseCancelledEvent += OnPurchaseCancelled;
	}

	/// <summary>
	/// Also disconnects, so the next Start needs a new Initialize.
	/// </summary>
	public override void Stop()
	{
		InAppBilling.billingSupportedEvent -= OnBillingSupported;
		InAppBilling.billingNotSupportedEvent -= OnBillingNotSupported;
		InAppBilling.queryProductsSucceededEvent -= OnQueryProductsSucceeded;
		InAppBilling.queryProductsFailedEvent -= OnQueryProductsFailed;
		InAppBilling.queryPurchasesSucceededEvent -= OnQueryPurchasesSucceeded;
		InAppBilling.queryPurchasesFailedEvent -= OnQueryPurchasesFailed;
		InAppBilling.purchaseSucceededEvent -= OnPurchaseSucceeded;
		InAppBilling.purchaseFailedEvent -= OnPurchaseFailed;
		InAppBilling.purchaseCancelledEvent -= OnPurchaseCancelled;
		InAppBilling.unbindService();
		this.billingSupported = false;
		this.restoring = false;
	}

	public override void Initialize(string publicKey)
	{
		InAppBilling.init(publicKey);
	}

	public override bool IsInitialized()
	{
		return this.billingSupported;
	}

	public override bool SupportPurchasableProducts()
	{
		return true;
	}

	public override bool SupportRestorePurchase()
	{
		return true;
	}

	public override void RequestPurchasableProducts(string[] skuIds)
	{
		InAppBilling.queryProducts(skuIds);
	}

	/// <summary>
	/// The store sells one at a time, so quantity is not used.
	/// </summary>
	public override void PurchaseProduct(IAPDescription iapDescription, int quantity)
	{
		if(this.billingSupported)
		{
			InAppBilling.purchaseProduct(iapDescription.skuId);
		}
		else
		{
			if(this.purchaseFailed != null) this.purchaseFailed("Billing is not available.");
		}
	}

	public override void RestorePurchase()
	{
		if(this.billingSupported)
		{
			this.restoring = true;
			InAppBilling.queryPurchases();
		}
		else
		{
			if(this.restorePurchaseFailed != null) this.restorePurchaseFailed("Billing is not available.");
		}
	}

	public override void HandleUnfulfilledProducts()
	{
		if(this.billingSupported)
		{
			InAppBilling.queryPurchases();
		}
	}

	private void OnBillingSupported()
	{
		this.billingSupported = true;
		if(this.initialized != null) this.initialized(true);
	}

	private void OnBillingNotSupported(string error)
	{
		this.billingSupported = false;
		if(this.initialized != null) this.initialized(false);
	}

	private void OnQueryProductsSucceeded(List<InAppBillingProduct> storeProducts)
	{
		List<PurchasableProduct> products = new List<PurchasableProduct>();
		foreach(InAppBillingProduct storeProduct in storeProducts)
		{
			PurchasableProduct product = new PurchasableProduct();
			product.productIdentifier = storeProduct.productId;
			product.title = storeProduct.title;
			product.formattedPrice = storeProduct.price;
			product.price = storeProduct.priceAmountMicros / 1000000.0;
			product.currencyCode = storeProduct.priceCurrencyCode;
			products.Add(product);
		}
		if(this.purchasableProductsReceived != null) this.purchasableProductsReceived(products);
	}

	private void OnQueryProductsFailed(string error)
	{
		if(this.requestPurchasableProductsFailed != null) this.requestPurchasableProductsFailed(error);
	}

	/// <summary>
	/// Held coin packs were paid but never delivered; the other held products are delivered only
	/// when restoring, since they were delivered when bought. A restore is answered before its
	/// purchases are delivered, as a restore button hides once its item arrives.
	/// </summary>
	private void OnQueryPurchasesSucceeded(List<InAppBillingPurchase> purchases)
	{
		bool wasRestoring = this.restoring;
		this.restoring = false;
		if(wasRestoring && this.restorePurchaseSuccessful != null) this.restorePurchaseSuccessful();
		foreach(InAppBillingPurchase purchase in purchases)
		{
			if(wasRestoring || IsConsumable(purchase.productId))
			{
				Deliver(purchase, wasRestoring ? "restored" : "purchased");
			}
		}
	}

	private void OnQueryPurchasesFailed(string error)
	{
		if(this.restoring)
		{
			this.restoring = false;
			if(this.restorePurchaseFailed != null) this.restorePurchaseFailed(error);
		}
	}

	private void OnPurchaseSucceeded(InAppBillingPurchase purchase)
	{
		Deliver(purchase, "purchased");
	}

	private void OnPurchaseFailed(string error)
	{
		if(this.purchaseFailed != null) this.purchaseFailed(error);
	}

	private void OnPurchaseCancelled(string error)
	{
		if(this.purchaseCancelled != null) this.purchaseCancelled(error);
	}

	private void Deliver(InAppBillingPurchase purchase, string transactionState)
	{
		PurchaseReceipt receipt = new PurchaseReceipt();
		receipt.productId = purchase.productId;
		receipt.transactionId = purchase.orderId;
		receipt.transactionState = transactionState;
		receipt.receiptData = purchase.originalJson;
		receipt.signature = purchase.signature;

		if(this.receiptValidationSuccessful != null) this.receiptValidationSuccessful(receipt);
		if(IsConsumable(purchase.productId))
		{
			InAppBilling.consumeProduct(purchase.productId);
		}
		if(this.purchaseSuccessful != null) this.purchaseSuccessful(receipt);
	}

	/// <summary>
	/// A product whose main item is a coin pack.
	/// </summary>
	private bool IsConsumable(string skuId)
	{
		IAPDescription iapDescription = FindIapDescription(skuId);
		return iapDescription != null && iapDescription.itemDescriptions.Count > 0 && iapDescription.itemDescriptions[0] is CoinPackDescription;
	}
}
