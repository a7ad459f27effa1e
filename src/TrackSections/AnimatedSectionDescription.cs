/*
 * Reads the animation name and an optional child object name from XML for animated sections.
 * wrapMode defaults to Once and is not read from XML here.
 */
using UnityEngine;
using System.Xml;

namespace TrackSections {
	public class AnimatedSectionDescription: GameObjectSectionDescription {

        public string animationName;
        public WrapMode wrapMode = WrapMode.Once;
        public string animateObjectName;

        public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml (element);
            animationName = base.ParseStringFromChildXmlElement (element, "animationName");
            animateObjectName = base.ParseStringFromChildXmlElement (element, "animateObjectName");
		}

        public override TrackSection CreateTrackSection() {
            return new AnimatedSection(this, names);
        }
    }
}
