using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// Base of every piece of game data, built in code or read from the description XML and kept
/// in the DescriptionDatabase under its id.
/// </summary>
public class Description
{
	public int id;

	/// <summary>
	/// How many the player may own; 0 means unlimited.
	/// </summary>
	public int limitCount;

	public int cost;

	protected string _name;

	protected bool purchasable;

	private List<string> _tags = new List<string>();

	public Description()
	{
	}

	/// <summary>
	/// A localisation key.
	/// </summary>
	public string name
	{
		get { return this._name; }
		set { this._name = value; }
	}

	public IEnumerable<string> tags
	{
		get { return this._tags; }
	}

	public bool HasTag(string tag)
	{
		return this._tags.Contains(tag);
	}

	public void SetPurchasableCost(int cost)
	{
		this.cost = cost;
		this.purchasable = true;
	}

	public bool IsPurchasable()
	{
		return this.purchasable;
	}

	/// <summary>
	/// The item the player gets for this description.
	/// </summary>
	public virtual Item.BaseItem CreateItem()
	{
		return new Item.BaseItem(this);
	}

	/// <summary>
	/// Applies the description to the player at once; true means it was used up and no item is
	/// added.
	/// </summary>
	public virtual bool ConsumeItem(LocalPlayer localPlayer)
	{
		return false;
	}

	public virtual string GetIconName()
	{
		return null;
	}

	/// <summary>
	/// The icon prefab named by GetIconName, or null when there is none.
	/// </summary>
	public virtual GameObject CreateIcon()
	{
		string iconName = this.GetIconName();
		if(iconName == null)
		{
			return null;
		}
		return GameObjectDatabase.instance.InstantiateGameObject(iconName);
	}

	/// <summary>
	/// Reads the attributes every description may have: id, name, tags (a comma list), cost and
	/// limitCount; an absent one keeps the value set in code.
	/// </summary>
	public virtual void InitializeFromXml(XmlElement element)
	{
		this.id = ParseIntXmlAttribute(element, "id", this.id);
		this._name = ParseStringXmlAttribute(element, "name", this._name);
		this.limitCount = ParseIntXmlAttribute(element, "limitCount", this.limitCount);
		if(element.HasAttribute("cost"))
		{
			this.SetPurchasableCost(ParseIntXmlAttribute(element, "cost"));
		}
		string tagList = ParseStringXmlAttribute(element, "tags", null);
		if(tagList != null)
		{
			foreach(string tag in tagList.Split(','))
			{
				this._tags.Add(tag.Trim());
			}
		}
	}

	public static float ParseFloatXmlAttribute(XmlElement element, string attributeName, float defaultValue = 0)
	{
		if(!element.HasAttribute(attributeName))
		{
			return defaultValue;
		}
		return float.Parse(element.GetAttribute(attributeName), CultureInfo.InvariantCulture);
	}

	public static int ParseIntXmlAttribute(XmlElement element, string attributeName, int defaultValue = 0)
	{
		if(!element.HasAttribute(attributeName))
		{
			return defaultValue;
		}
		return int.Parse(element.GetAttribute(attributeName), CultureInfo.InvariantCulture);
	}

	public static string ParseStringXmlAttribute(XmlElement element, string attributeName, string defaultValue)
	{
		if(!element.HasAttribute(attributeName))
		{
			return defaultValue;
		}
		return element.GetAttribute(attributeName);
	}

	/// <summary>
	/// The text of the first child element of that name, or null when there is none.
	/// </summary>
	public string ParseStringFromChildXmlElement(XmlElement element, string childName)
	{
		XmlElement child = element[childName];
		return child != null ? child.InnerText.Trim() : null;
	}

	/// <summary>
	/// The texts of every child element of that name, in order; empty when there is none.
	/// </summary>
	public string[] ParseStringsFromChildXmlElement(XmlElement element, string childName)
	{
		List<string> values = new List<string>();
		foreach(XmlNode node in element.ChildNodes)
		{
			if(node is XmlElement && node.Name == childName)
			{
				values.Add(node.InnerText.Trim());
			}
		}
		return values.ToArray();
	}

	public int ParseIntFromChildXmlElement(XmlElement element, string childName, int defaultValue)
	{
		string text = ParseStringFromChildXmlElement(element, childName);
		return text != null ? int.Parse(text, CultureInfo.InvariantCulture) : defaultValue;
	}

	/// <summary>
	/// The requirements held by that child element, or null when there is none.
	/// </summary>
	public Requirements.RequirementGroup ParseRequirementGroupFromChildXmlElement(XmlElement element, string childName)
	{
		XmlElement child = element[childName];
		if(child == null)
		{
			return null;
		}
		Requirements.RequirementGroup requirementGroup = new Requirements.RequirementGroup();
		requirementGroup.InitializeFromXml(child);
		return requirementGroup;
	}

	public RuntimePlatformGroup[] ParseRuntimePlatformGroupsFromChildXmlElement(XmlElement element, string childName)
	{
		return Array.ConvertAll(ParseStringsFromChildXmlElement(element, childName), RuntimePlatformUtils.ParseRuntimePlatformGroup);
	}
}
