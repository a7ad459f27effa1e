using System;
using System.Collections.Generic;

/// <summary>
/// Wraps the store's billing service. Every purchase ends in exactly one of purchaseSuccessful,
/// purchaseFailed and purchaseCancelled; restored purchases arrive through purchaseSuccessful too.
/// </summary>
public abstract class PurchaseManager
{
	public Action<bool> initialized;
	public Action<List<PurchasableProduct>> purchasableProductsReceived;
	public Action<string> requestPurchasableProductsFailed;
	public Action<PurchaseReceipt> purchaseSuccessful;
	public Action<string> purchaseFailed;
	public Action<string> purchaseCancelled;
	public Action<PurchaseReceipt> receiptValidationSuccessful;
	public Action<string, PurchaseReceipt> receiptValidationFailed;
	public Action restorePurchaseSuccessful;
	public Action<string> restorePurchaseFailed;

	/// <summary>
	/// The store of this build.
	/// </summary>
	public static PurchaseManager CreatePurchaseManager()
	{
		return new GooglePlayPurchaseManager();
	}

	/// <summary>
	/// The registered IAP descriptions, read anew so a reloaded database is seen.
	/// </summary>
	public List<IAPDescription> iapDescriptions
	{
		get { return DescriptionDatabase.FindDescriptions<IAPDescription>(); }
	}

	public IAPDescription FindIapDescription(string skuId)
	{
		foreach(IAPDescription iapDescription in this.iapDescriptions)
		{
			if(iapDescription.skuId == skuId)
			{
				return iapDescription;
			}
		}
		return null;
	}

	public string[] GetAllSkuIds()
	{
		List<string> skuIds = new List<string>();
		foreach(IAPDescription iapDescription in this.iapDescriptions)
		{
			skuIds.Add(iapDescription.skuId);
		}
		return skuIds.ToArray();
	}

	/// <summary>
	/// Listens to the billing service; Stop stops listening.
	/// </summary>
	public abstract void Start();

	public abstract void Stop();

	/// <summary>
	/// Connects to the billing service; the answer comes through initialized.
	/// </summary>
	public abstract void Initialize(string publicKey);

	public abstract bool IsInitialized();

	public abstract bool SupportPurchasableProducts();

	public abstract bool SupportRestorePurchase();

	public abstract void RequestPurchasableProducts(string[] skuIds);

	public abstract void PurchaseProduct(IAPDescription iapDescription, int quantity);

	public abstract void RestorePurchase();

	/// <summary>
	/// Delivers purchases that were paid but never awarded, for example when the game closed
	/// during a purchase.
	/// </summary>
	public abstract void HandleUnfulfilledProducts();
}
