/// <summary>
/// The store's record of one purchase.
/// </summary>
public class PurchaseReceipt
{
	public string productId;
	public string transactionId;
	public string transactionState;
	public string receiptData;
	public string signature;
}
