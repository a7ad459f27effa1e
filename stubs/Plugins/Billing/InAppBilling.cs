// Stands in for the store's billing service (the Android in-app billing plugin). It knows only its own state: the products a test set up for it and the purchases a test marked paid.
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// A product as the store lists it.
/// </summary>
public class InAppBillingProduct
{
	public string productId;
	public string title;
	public string price;
	public long priceAmountMicros;
	public string priceCurrencyCode;
}

/// <summary>
/// A paid purchase the store account holds until it is consumed.
/// </summary>
public class InAppBillingPurchase
{
	public string orderId;
	public string productId;
	public string purchaseState;
	public string originalJson;
	public string signature;
}

/// <summary>
/// The billing service. It answers each request on the next frame through its events. A purchase
/// of a product nobody paid for is cancelled, or fails if failUnpaidPurchases is set.
/// </summary>
public static class InAppBilling
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<InAppBillingProduct>> queryProductsSucceededEvent;
	public static event Action<string> queryProductsFailedEvent;
	public static event Action<List<InAppBillingPurchase>> queryPurchasesSucceededEvent;
	public static event Action<string> queryPurchasesFailedEvent;
	public static event Action<InAppBillingPurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<string> purchaseCancelledEvent;

	// The stand-in's own state; tests set it.
	public static bool billingSupported = true;
	public static bool failProductRequests;
	public static bool failUnpaidPurchases;

	private static Dictionary<string, InAppBillingProduct> products = new Dictionary<string, InAppBillingProduct>();
	private static List<InAppBillingPurchase> purchases = new List<InAppBillingPurchase>();
	private static bool connected;
	private static int orderCount;

	/// <summary>
	/// A test's call: the store lists this product; it lists no other.
	/// </summary>
	public static void AddProduct(string productId, string title, double price, string currencyCode)
	{
		products[productId] = CreateProduct(productId, title, price, currencyCode);
	}

	/// <summary>
	/// A test's call: the account has paid for this product, until the game consumes it.
	/// </summary>
	public static void MarkPaid(string productId)
	{
		orderCount++;
		InAppBillingPurchase purchase = new InAppBillingPurchase();
		purchase.orderId = "order." + orderCount;
		purchase.productId = productId;
		purchase.purchaseState = "purchased";
		purchase.originalJson = "{\"orderId\":\"" + purchase.orderId + "\",\"productId\":\"" + productId + "\",\"purchaseState\":0}";
		// The stand-in signs nothing.
		purchase.signature = string.Empty;
		purchases.Add(purchase);
	}

	/// <summary>
	/// The paid purchases the account holds now.
	/// </summary>
	public static List<InAppBillingPurchase> GetPurchases()
	{
		return new List<InAppBillingPurchase>(purchases);
	}

	public static void Reset()
	{
		billingSupported = true;
		failProductRequests = false;
		failUnpaidPurchases = false;
		products.Clear();
		purchases.Clear();
		connected = false;
		// As in a new process, nothing listens yet.
		billingSupportedEvent = null;
		billingNotSupportedEvent = null;
		queryProductsSucceededEvent = null;
		queryProductsFailedEvent = null;
		queryPurchasesSucceededEvent = null;
		queryPurchasesFailedEvent = null;
		purchaseSucceededEvent = null;
		purchaseFailedEvent = null;
		purchaseCancelledEvent = null;
	}

	public static void init(string publicKey)
	{
		connected = billingSupported;
		if(connected)
		{
			StandInCallbacks.Enqueue(() => { if(billingSupportedEvent != null) billingSupportedEvent(); });
		}
		else
		{
			StandInCallbacks.Enqueue(() => { if(billingNotSupportedEvent != null) billingNotSupportedEvent("Billing is not supported on this device."); });
		}
	}

	public static void unbindService()
	{
		connected = false;
	}

	public static void queryProducts(string[] productIds)
	{
		if(!connected || failProductRequests)
		{
			StandInCallbacks.Enqueue(() => { if(queryProductsFailedEvent != null) queryProductsFailedEvent("The store could not be reached."); });
			return;
		}
		List<InAppBillingProduct> result = new List<InAppBillingProduct>();
		foreach(string productId in productIds)
		{
			InAppBillingProduct product;
			if(products.TryGetValue(productId, out product))
			{
				result.Add(product);
			}
		}
		StandInCallbacks.Enqueue(() => { if(queryProductsSucceededEvent != null) queryProductsSucceededEvent(result); });
	}

	public static void queryPurchases()
	{
		if(!connected)
		{
			StandInCallbacks.Enqueue(() => { if(queryPurchasesFailedEvent != null) queryPurchasesFailedEvent("The store could not be reached."); });
			return;
		}
		StandInCallbacks.Enqueue(() => { if(queryPurchasesSucceededEvent != null) queryPurchasesSucceededEvent(GetPurchases()); });
	}

	/// <summary>
	/// Succeeds only with a purchase of that product the account holds.
	/// </summary>
	public static void purchaseProduct(string productId)
	{
		InAppBillingPurchase purchase = connected ? FindPurchase(productId) : null;
		if(purchase != null)
		{
			StandInCallbacks.Enqueue(() => { if(purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); });
		}
		else if(!connected || failUnpaidPurchases)
		{
			StandInCallbacks.Enqueue(() => { if(purchaseFailedEvent != null) purchaseFailedEvent("The payment was not completed."); });
		}
		else
		{
			StandInCallbacks.Enqueue(() => { if(purchaseCancelledEvent != null) purchaseCancelledEvent("The payment was cancelled."); });
		}
	}

	public static void consumeProduct(string productId)
	{
		InAppBillingPurchase purchase = FindPurchase(productId);
		if(purchase != null)
		{
			purchases.Remove(purchase);
		}
	}

	private static InAppBillingPurchase FindPurchase(string productId)
	{
		return purchases.Find(purchase => purchase.productId == productId);
	}

	private static InAppBillingProduct CreateProduct(string productId, string title, double price, string currencyCode)
	{
		InAppBillingProduct product = new InAppBillingProduct();
		product.productId = productId;
		product.title = title;
		product.priceAmountMicros = (long)Math.Round(price * 1000000);
		product.priceCurrencyCode = currencyCode;
		product.price = price.ToString("0.00", CultureInfo.InvariantCulture) + " " + currencyCode;
		return product;
	}
}
