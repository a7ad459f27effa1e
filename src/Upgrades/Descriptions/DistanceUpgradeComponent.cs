using System.Xml;

namespace Upgrades.Descriptions
{
	/// <summary>
	/// A distance in metres: how far the rocket flies, or how far into a run the lifeline holds.
	/// </summary>
	public class DistanceUpgradeComponent : UpgradeComponent
	{
		public float distance;

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			this.distance = ParseFloatXmlAttribute(element, "distance");
		}
	}
}
