/*
 * Extends the approach-triggered description with every animationName child element, read as a
 * list of candidate animations for RandomAnimateOnPlayerApproachSection.
 */
using UnityEngine;
using System.Xml;

namespace TrackSections {
	public class RandomAnimateOnPlayerApproachSectionDescription: AnimateOnPlayerApproachSectionDescription {

		public string[] animationNames;
		
		public override void InitializeFromXml(XmlElement element) {
            base.InitializeFromXml(element);
            animationNames = base.ParseStringsFromChildXmlElement (element, "animationName");
		}

		public override TrackSection CreateTrackSection() {
            return new RandomAnimateOnPlayerApproachSection(this, names);
		}
    }
}
