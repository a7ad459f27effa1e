/// <summary>
/// A product as the store lists it, with the price in the player's currency.
/// </summary>
public class PurchasableProduct
{
	public string productIdentifier;
	public string title;
	public string formattedPrice;
	public double price;
	public string currencyCode;
}
