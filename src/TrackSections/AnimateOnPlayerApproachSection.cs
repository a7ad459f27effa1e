/*
 * An animated section whose animation starts once the player comes within the description's
 * distanceToPlayer of the animated object.
 */
using UnityEngine;
using Requirements;

namespace TrackSections {
	public class AnimateOnPlayerApproachSection: AnimatedSection {

		public AnimateOnPlayerApproachSection (TrackSectionDescription trackSectionDescription, string[] gameObjectNames): base (trackSectionDescription, gameObjectNames) {
		
		}

		public  AnimateOnPlayerApproachSectionDescription animateOnPlayerApproachSectionDescription {
			get {
				return (AnimateOnPlayerApproachSectionDescription)trackSectionDescription;
			}
		}

        public override Requirement GetRequirementToAnimate() {
            // Reading animateGameObject here resolves and caches the object to animate, so the
            // distance is measured from that object's transform.
            return new DistanceToPlayerRequirement(animateOnPlayerApproachSectionDescription.distanceToPlayer, animateGameObject.transform);
        }
    }
}
