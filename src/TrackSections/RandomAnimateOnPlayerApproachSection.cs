/*
 * An approach-triggered section that picks its animation at random from animationNames.
 * AnimatedSection.initialize calls GetAnimationName once, so each section instance plays one
 * randomly chosen animation.
 */
using UnityEngine;
using Utils;
using Requirements;

namespace TrackSections {
	public class RandomAnimateOnPlayerApproachSection: AnimateOnPlayerApproachSection {
		
		public RandomAnimateOnPlayerApproachSection (TrackSectionDescription trackSectionDescription, string[] gameObjectNames): base (trackSectionDescription, gameObjectNames) {
		
		}

		public RandomAnimateOnPlayerApproachSectionDescription randomAnimateOnPlayerApproachSectionDescription {
			get {
				return (RandomAnimateOnPlayerApproachSectionDescription)trackSectionDescription;
			}
		}

		public override string GetAnimationName() {
			return RandomUtils.PickRandomFromArray<string>(randomAnimateOnPlayerApproachSectionDescription.animationNames);
		}
    }
}
