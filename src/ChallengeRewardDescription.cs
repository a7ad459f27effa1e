using System.Xml;

/// <summary>
/// A reward tier of a weekly challenge: count of an item once the tokens are collected.
/// </summary>
public class ChallengeRewardDescription : Description
{
	public int tokens;
	public int itemId;
	public int count;

	public Description itemDescription
	{
		get { return DescriptionDatabase.FindDescription(this.itemId); }
	}

	/// <summary>
	/// Reads the attributes tokens, item (a description id) and count (1 if absent).
	/// </summary>
	public override void InitializeFromXml(XmlElement element)
	{
		base.InitializeFromXml(element);
		this.tokens = ParseIntXmlAttribute(element, "tokens");
		this.itemId = ParseIntXmlAttribute(element, "item");
		this.count = ParseIntXmlAttribute(element, "count", 1);
	}
}
