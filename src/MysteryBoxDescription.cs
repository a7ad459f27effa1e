using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// A box that gives one of its contents, picked at random by weight.
/// </summary>
public class MysteryBoxDescription : Description
{
	/// <summary>
	/// The box prefab; its Animation has an "open" clip.
	/// </summary>
	public string iconName;

	private List<int> itemIds = new List<int>();
	private List<int> counts = new List<int>();
	private List<int> weights = new List<int>();

	public override string GetIconName()
	{
		return this.iconName;
	}

	/// <summary>
	/// Reads the iconName attribute and a content child per possible item, with the attributes
	/// item (a description id), count (1 if absent) and weight (1 if absent).
	/// </summary>
	public override void InitializeFromXml(XmlElement element)
	{
		base.InitializeFromXml(element);
		this.iconName = ParseStringXmlAttribute(element, "iconName", null);
		foreach (XmlNode node in element.ChildNodes)
		{
			if (node is XmlElement && node.Name == "content")
			{
				this.itemIds.Add(ParseIntXmlAttribute((XmlElement)node, "item"));
				this.counts.Add(ParseIntXmlAttribute((XmlElement)node, "count", 1));
				this.weights.Add(ParseIntXmlAttribute((XmlElement)node, "weight", 1));
			}
		}
	}

	/// <summary>
	/// One of the contents, more likely the heavier its weight; null for an empty box.
	/// </summary>
	public ChallengeRewardItem PickItem()
	{
		int totalWeight = 0;
		foreach (int weight in this.weights)
		{
			totalWeight += weight;
		}
		if (totalWeight <= 0)
		{
			return null;
		}
		int pick = Random.Range(0, totalWeight);
		for (int i = 0; i < this.weights.Count; i++)
		{
			pick -= this.weights[i];
			if (pick < 0)
			{
				return new ChallengeRewardItem(DescriptionDatabase.FindDescription(this.itemIds[i]), this.counts[i]);
			}
		}
		return null;
	}
}
