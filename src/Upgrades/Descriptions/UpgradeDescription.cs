using System.Collections.Generic;
using System.Xml;

namespace Upgrades.Descriptions
{
	/// <summary>
	/// An upgrade and its levels; level 0 is what the player starts with.
	/// </summary>
	public class UpgradeDescription : Description
	{
		/// <summary>
		/// A sprite name.
		/// </summary>
		public string iconName;

		/// <summary>
		/// A localisation key, shown once every level is bought.
		/// </summary>
		public string fullyUpgradedDescription;

		public List<UpgradeLevelDescription> levels = new List<UpgradeLevelDescription>();

		/// <summary>
		/// Reads the iconName and fullyUpgradedDescription attributes and one level child per level,
		/// in order.
		/// </summary>
		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			this.iconName = ParseStringXmlAttribute(element, "iconName", null);
			this.fullyUpgradedDescription = ParseStringXmlAttribute(element, "fullyUpgradedDescription", null);
			foreach (XmlNode node in element.ChildNodes)
			{
				if (node is XmlElement && node.Name == "level")
				{
					UpgradeLevelDescription level = new UpgradeLevelDescription();
					level.InitializeFromXml((XmlElement)node);
					this.levels.Add(level);
				}
			}
		}
	}
}
