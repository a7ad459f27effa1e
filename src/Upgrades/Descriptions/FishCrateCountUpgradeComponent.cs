using System.Xml;

namespace Upgrades.Descriptions
{
	/// <summary>
	/// How many fish a fish crate pays.
	/// </summary>
	public class FishCrateCountUpgradeComponent : UpgradeComponent
	{
		public int fishCount;

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			this.fishCount = ParseIntXmlAttribute(element, "fishCount");
		}
	}
}
