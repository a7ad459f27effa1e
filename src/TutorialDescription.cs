using System.Xml;

/// <summary>
/// One tutorial step: the track section that teaches it. Registration order is tutorial order.
/// </summary>
public class TutorialDescription : Description {
	public int trackSectionId;

	public override void InitializeFromXml(XmlElement element) {
		base.InitializeFromXml(element);
		trackSectionId = ParseIntXmlAttribute(element, "trackSectionId");
	}
}
