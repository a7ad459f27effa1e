/*
 * An approach-triggered section that animates one randomly chosen child named pillar instead of
 * the section object. AnimatedSection caches the pick, so the choice is made only once.
 */
using UnityEngine;
using Utils;

namespace TrackSections {
	public class FallingPillarSection : AnimateOnPlayerApproachSection {

		public FallingPillarSection (TrackSectionDescription trackSectionDescription, string[] gameObjectNames): base (trackSectionDescription, gameObjectNames) {

		}

		protected override GameObject GetGameObjectToAnimate () {
            GameObject[] pillars = GameObjectUtils.FindChildrenWithName (gameObject, "pillar");
            return RandomUtils.PickRandomFromArray(pillars);
        }
    }
}
