using System.Xml;

namespace Upgrades.Descriptions
{
	/// <summary>
	/// How many boosters may be chosen before a run.
	/// </summary>
	public class MultiPowerupUpgradeComponent : UpgradeComponent
	{
		public int powerupCount;

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			this.powerupCount = ParseIntXmlAttribute(element, "powerupCount");
		}
	}
}
