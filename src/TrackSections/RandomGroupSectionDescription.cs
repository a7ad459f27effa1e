/*
 * Reads the child name that identifies removable groups and the minimum and maximum number to
 * keep. RandomGroupSection uses these to thin out groups at random.
 */
using UnityEngine;
using System.Xml;

namespace TrackSections {
	public class RandomGroupSectionDescription: GameObjectSectionDescription {

        public string groupName;

        public int minGroupsToShow;

        public int maxGroupsToShow;

        public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml (element);
            groupName = ParseStringFromChildXmlElement(element, "groupName");
            minGroupsToShow = ParseIntXmlAttribute(element, "minGroupsToShow");
            maxGroupsToShow = ParseIntXmlAttribute(element, "maxGroupsToShow");

        }

        public override TrackSection CreateTrackSection() {
            return new RandomGroupSection(this, names);
        }
    }
}
