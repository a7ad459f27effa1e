using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Maps an element name of the description XML to the class it builds: the class name, with or
/// without its Requirement or Description suffix. Only classes with a parameterless constructor
/// are built from XML.
/// </summary>
public static class XmlToTypeMappings
{
	private static Dictionary<string, Type> _mappings;

	private static Dictionary<string, Type> mappings
	{
		get
		{
			if(_mappings == null)
			{
				_mappings = new Dictionary<string, Type>();
				foreach(Type type in typeof(Description).Assembly.GetTypes())
				{
					if(typeof(Description).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
					{
						_mappings[type.Name] = type;
						foreach(string suffix in new string[] {"Requirement", "Description"})
						{
							if(type.Name.EndsWith(suffix) && type.Name != suffix)
							{
								_mappings[type.Name.Substring(0, type.Name.Length - suffix.Length)] = type;
							}
						}
					}
				}
			}
			return _mappings;
		}
	}

	/// <summary>
	/// A new instance of the mapped class, or null for an unknown name.
	/// </summary>
	public static object CreateInstanceFromXmlName(string xmlName)
	{
		Type type;
		if(mappings.TryGetValue(xmlName, out type))
		{
			return Activator.CreateInstance(type);
		}
		return null;
	}
}
