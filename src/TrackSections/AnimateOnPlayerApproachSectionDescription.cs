/*
 * Adds the trigger distance, read from the playerDistance attribute, to an animated section
 * description, and builds AnimateOnPlayerApproachSection instances.
 */
using UnityEngine;
using System.Xml;

namespace TrackSections {
	public class AnimateOnPlayerApproachSectionDescription: AnimatedSectionDescription {

		public float distanceToPlayer;

		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml (element);
			distanceToPlayer = ParseFloatXmlAttribute(element, "playerDistance");
		}

        public override TrackSection CreateTrackSection() {
            return new AnimateOnPlayerApproachSection (this, names);
        }
    }
}
