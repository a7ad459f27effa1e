/*
 * After base initialization, finds the children named by groupName and destroys random ones until
 * the number left matches a count drawn from minGroupsToShow and maxGroupsToShow.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;

namespace TrackSections {
	public class RandomGroupSection: GameObjectSection {

        string[] gameObjectNames;

        public RandomGroupSection (TrackSectionDescription trackSectionDescription, string[] gameObjectNames): base (trackSectionDescription, gameObjectNames) {

		}

        public RandomGroupSectionDescription randomGroupSectionDescription {
            get {
                return trackSectionDescription as RandomGroupSectionDescription;
            }
        }

        public override void initialize(LevelContext levelContext)
        {
            base.initialize(levelContext);

            List<GameObject> options = GameObjectUtils.FindChildrenListWithName (gameObject, randomGroupSectionDescription.groupName);
            int groupsToShow = RandomUtils.RangeInt (randomGroupSectionDescription.minGroupsToShow, randomGroupSectionDescription.maxGroupsToShow + 1);

            // With 5 groups and 3 to show, 2 are destroyed. When there are fewer groups than the
            // count, MaxInt2 clamps the result to 0 and nothing is removed.
            int toRemove = options.Count - groupsToShow;
            toRemove = MathUtils.MaxInt2(0, toRemove);
            for (int i = 0; i < toRemove; i++) {
                GameObject theOneToRemove = RandomUtils.PickRandomFromArray(options);
                options.Remove(theOneToRemove);
                Object.Destroy(theOneToRemove);
            }
        }

    }
}
