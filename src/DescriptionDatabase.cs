using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Every registered description, by id and in registration order; callers always get the same
/// instances.
/// </summary>
public static class DescriptionDatabase
{
	private static List<Description> descriptions = new List<Description>();
	private static Dictionary<int, Description> descriptionsById = new Dictionary<int, Description>();

	public static void RegisterDescription(Description description)
	{
		descriptions.Add(description);
		descriptionsById[description.id] = description;
	}

	public static void RegisterDescriptions(Description[] descriptionArray)
	{
		foreach(Description description in descriptionArray)
		{
			RegisterDescription(description);
		}
	}

	/// <summary>
	/// Each element under the root becomes the description its name maps to; unknown names are
	/// skipped.
	/// </summary>
	public static void LoadFromXml(string xml)
	{
		XmlDocument document = new XmlDocument();
		document.LoadXml(xml);
		foreach(XmlNode node in document.DocumentElement)
		{
			XmlElement element = node as XmlElement;
			Description description = element != null ? XmlToTypeMappings.CreateInstanceFromXmlName(element.Name) as Description : null;
			if(description != null)
			{
				description.InitializeFromXml(element);
				RegisterDescription(description);
			}
		}
	}

	/// <summary>
	/// Loads the description XML kept under Resources at that path.
	/// </summary>
	public static void LoadFromResources(string path)
	{
		LoadFromXml(((TextAsset)Resources.Load(path, typeof(TextAsset))).text);
	}

	public static Description FindDescription(int id)
	{
		Description description;
		descriptionsById.TryGetValue(id, out description);
		return description;
	}

	/// <summary>
	/// Null when the id is unknown or its description is of another type.
	/// </summary>
	public static T FindDescription<T>(int id) where T : Description
	{
		return FindDescription(id) as T;
	}

	public static T FindDescription<T>() where T : Description
	{
		foreach(Description description in descriptions)
		{
			if(description is T)
			{
				return (T)description;
			}
		}
		return null;
	}

	public static List<T> FindDescriptions<T>() where T : Description
	{
		List<T> result = new List<T>();
		foreach(Description description in descriptions)
		{
			if(description is T)
			{
				result.Add((T)description);
			}
		}
		return result;
	}
}
