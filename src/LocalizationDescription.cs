/*
 * Reads a localization entry from XML: base fields, a langId attribute and an optional
 * font-name-to-replacement map built from fontReplace elements.
 */
using System.Xml;
using System.Collections.Generic;

public class LocalizationDescription : Description
{
	public string langId;
	public Dictionary<string, string> fontReplacements;

	public override void InitializeFromXml(XmlElement element)
	{
		base.InitializeFromXml(element);
		this.langId = ParseStringXmlAttribute(element, "langId", null);
		
		// Searches descendants at any depth; with no fontReplace elements the map stays null
		// rather than empty.
		var fontReplacementElements = element.GetElementsByTagName("fontReplace");
		if(fontReplacementElements.Count > 0)
		{
			this.fontReplacements = new Dictionary<string, string>();
			foreach(XmlElement fontReplacementElement in fontReplacementElements)
			{
				this.fontReplacements.Add(ParseStringXmlAttribute(fontReplacementElement, "font", null),
				                          ParseStringXmlAttribute(fontReplacementElement, "replacement", null));
			}
		}
	}
}
