/*
 * Reads the start, middle and end prefab names for a straight section. StraightSection builds a
 * start piece, a run of middle pieces and an end piece from them, and uses the middle name
 * wherever the start or end name is null. All three names are reported as the section's prefabs.
 */
using System.Xml;

namespace TrackSections {
	public class StraightSectionDescription: TrackSectionDescription {
        public string startGameObjectName;
        public string midGameObjectName;
        public string endGameObjectName;

        public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml (element);
            startGameObjectName = ParseStringFromChildXmlElement(element, "startGameObjectName");
            midGameObjectName = ParseStringFromChildXmlElement(element, "midGameObjectName");
            endGameObjectName = ParseStringFromChildXmlElement(element, "endGameObjectName");
		}

        public override TrackSection CreateTrackSection() {
            return new StraightSection(this);
        }

        public override string[] GetGameObjectPrefabNames() {
            return new string[] {startGameObjectName, midGameObjectName, endGameObjectName};
        }
    }
}
