using System.Collections.Generic;
using System.Xml;

namespace Upgrades.Descriptions
{
	/// <summary>
	/// One level of an upgrade: its cost, the text shown before buying it, and its components.
	/// </summary>
	public class UpgradeLevelDescription : Description
	{
		/// <summary>
		/// A localisation key.
		/// </summary>
		public string description;

		public List<UpgradeComponent> components = new List<UpgradeComponent>();

		public override void InitializeFromXml(XmlElement element)
		{
			base.InitializeFromXml(element);
			this.description = ParseStringXmlAttribute(element, "description", null);
			foreach (XmlNode node in element.ChildNodes)
			{
				UpgradeComponent component = node is XmlElement ? XmlToTypeMappings.CreateInstanceFromXmlName(node.Name) as UpgradeComponent : null;
				if (component != null)
				{
					component.InitializeFromXml((XmlElement)node);
					this.components.Add(component);
				}
			}
		}

		/// <summary>
		/// The level's component of that kind, or null.
		/// </summary>
		public T GetUpgradeComponent<T>() where T : UpgradeComponent
		{
			foreach (UpgradeComponent component in this.components)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			return null;
		}
	}
}
