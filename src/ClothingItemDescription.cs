using System.Xml;

/// <summary>
/// A piece of clothing for one penguin: the parts of the model it shows, its icon prefab and
/// whether the penguin starts wearing it.
/// </summary>
public class ClothingItemDescription : Description
{
	public int penguinId;
	public bool isDefault;
	public string iconName;
	public string[] partNames;

	public ClothingItemDescription()
	{
		this.limitCount = 1;
	}

	/// <summary>
	/// Reads the attributes penguinId, isDefault and iconName and a part child per model part.
	/// </summary>
	public override void InitializeFromXml(XmlElement element)
	{
		base.InitializeFromXml(element);
		this.penguinId = ParseIntXmlAttribute(element, "penguinId");
		this.isDefault = ParseStringXmlAttribute(element, "isDefault", "false") == "true";
		this.iconName = ParseStringXmlAttribute(element, "iconName", null);
		this.partNames = ParseStringsFromChildXmlElement(element, "part");
	}
}
