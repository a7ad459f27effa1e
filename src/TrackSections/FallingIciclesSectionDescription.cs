/*
 * Reads the trigger distance from the playerDistance attribute, the number of falling icicles and
 * the fall animation name, for use by FallingIciclesSection.
 */
using UnityEngine;
using System.Xml;

namespace TrackSections {
	public class FallingIciclesSectionDescription: GameObjectSectionDescription {
        // candidate for animate on player approach
        public float distanceToPlayer;

        /// <summary>
        /// How many icicles are picked to fall in each section. Each pick is removed from the
        /// candidate list.
        /// </summary>
        public int iciclesToFall;

        public string animationName;

        public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml (element);
            distanceToPlayer = ParseFloatXmlAttribute (element, "playerDistance");
            iciclesToFall = ParseIntXmlAttribute (element, "iciclesToFall", 1);
            animationName = ParseStringFromChildXmlElement (element, "animationName");
		}

        public override TrackSection CreateTrackSection() {
            return new FallingIciclesSection(this, names);
        }
    }
}
