using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// A product sold in the store for real money: its store product id and what buying it gives,
/// the main item first and then any bundled reward.
/// </summary>
public class IAPDescription : Description
{
	public string skuId;

	public bool bestValue;

	private string[] itemDescriptionIds = new string[0];

	private List<Description> _itemDescriptions;

	public override void InitializeFromXml(XmlElement element)
	{
		base.InitializeFromXml(element);
		this.skuId = ParseStringXmlAttribute(element, "skuId", null);
		this.bestValue = ParseStringXmlAttribute(element, "bestValue", "false") == "true";
		this.itemDescriptionIds = ParseStringsFromChildXmlElement(element, "item");
	}

	/// <summary>
	/// Looked up on first use, when every description is registered.
	/// </summary>
	public List<Description> itemDescriptions
	{
		get
		{
			if(this._itemDescriptions == null)
			{
				this._itemDescriptions = new List<Description>();
				foreach(string itemDescriptionId in this.itemDescriptionIds)
				{
					this._itemDescriptions.Add(DescriptionDatabase.FindDescription(int.Parse(itemDescriptionId, CultureInfo.InvariantCulture)));
				}
			}
			return this._itemDescriptions;
		}
	}

	/// <summary>
	/// The bundled item after the main one, or null.
	/// </summary>
	public Description GetRewardItem()
	{
		return this.itemDescriptions.Count > 1 ? this.itemDescriptions[1] : null;
	}

	public bool HasRewardItem()
	{
		return GetRewardItem() != null;
	}

	/// <summary>
	/// The record that the player bought this; buying the best value remembers it. The penguins
	/// that ask for it come as this product's own items.
	/// </summary>
	public override Item.BaseItem CreateItem()
	{
		if(this.bestValue)
		{
			Prefs.SetValue("purchasedBestValueCoins", true);
		}
		return base.CreateItem();
	}
}
