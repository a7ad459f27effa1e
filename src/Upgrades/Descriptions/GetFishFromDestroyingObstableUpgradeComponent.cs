using System.Xml;

namespace Upgrades.Descriptions
{
	/// <summary>
	/// Fish paid for each obstacle smashed as a giant.
	/// </summary>
	public class GetFishFromDestroyingObstableUpgradeComponent : UpgradeComponent
	{
		public int fishReward;

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			this.fishReward = ParseIntXmlAttribute(element, "fishReward");
		}
	}
}
