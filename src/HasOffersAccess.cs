using UnityEngine;

/// <summary>
/// Reports purchases to the install-attribution service. The service is absent here, so nothing
/// initializes it and a measured action is written to the log.
/// </summary>
public static class HasOffersAccess
{
	public static bool initialized;

	public static void MeasureActionWithRevenue(string action, double revenue, string currency, string transactionId, string title, string transactionState, string receiptData, string signature)
	{
		Debug.Log("Attribution action: " + action + " (" + revenue + " " + currency + ", " + title + ", transaction " + transactionId + ", " + transactionState + ")");
	}
}
