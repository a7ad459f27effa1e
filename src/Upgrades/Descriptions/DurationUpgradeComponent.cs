using System.Xml;

namespace Upgrades.Descriptions
{
	/// <summary>
	/// The linked powerup's duration in seconds, in place of its own.
	/// </summary>
	public class DurationUpgradeComponent : UpgradeComponent
	{
		public float duration;

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			this.duration = ParseFloatXmlAttribute(element, "duration");
		}
	}
}
