using System.Xml;

/// <summary>
/// A number of coins sold together; receiving it adds the coins.
/// </summary>
public class CoinPackDescription : Description
{
	public int coins;

	/// <summary>
	/// The sprite shown in the shop, or null to keep the entry's own.
	/// </summary>
	public string iconName;

	public override void InitializeFromXml(XmlElement element)
	{
		base.InitializeFromXml(element);
		this.coins = ParseIntXmlAttribute(element, "coins");
		this.iconName = ParseStringXmlAttribute(element, "iconName", null);
	}

	public override bool ConsumeItem(LocalPlayer player)
	{
		player.coins += this.coins;
		return true;
	}
}
