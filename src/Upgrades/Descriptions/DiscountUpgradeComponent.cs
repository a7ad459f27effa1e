using System.Xml;

namespace Upgrades.Descriptions
{
	/// <summary>
	/// Percentage, 0 to 100, taken off the boosters' price.
	/// </summary>
	public class DiscountUpgradeComponent : UpgradeComponent
	{
		public float percentage;

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			this.percentage = ParseFloatXmlAttribute(element, "percentage");
		}
	}
}
