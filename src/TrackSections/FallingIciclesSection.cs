/*
 * On initialize, finds every descendant named icicle. With a probability lowered by an active
 * LessIciclePowerup, it picks iciclesToFall of them at random, gives each a fall animation
 * triggered by the player's approach, and turns off their renderers. All the other icicles are
 * deactivated. If the random roll fails, every icicle is deactivated.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;
using Requirements;


namespace TrackSections {
	public class FallingIciclesSection : GameObjectSection {

        public FallingIciclesSection (TrackSectionDescription trackSectionDescription, string[] gameObjectNames): base (trackSectionDescription, gameObjectNames) {

		}

        public FallingIciclesSectionDescription fallingIciclesSectionDescription {
            get {
                return (FallingIciclesSectionDescription)trackSectionDescription;
            }
        }

        public override void initialize(LevelContext levelContext)
        {
            base.initialize(levelContext);

            List<GameObject> icicles = new List<GameObject>();

            icicles.AddRange (GameObjectUtils.FindChildrenWithName (gameObject, "icicle", TransformSearchType.DescendantsOnly));

            // Without the powerup, the roll always succeeds.
            float fallingProbability = 1f;
            LessIciclePowerup lessIciclePowerup = levelContext.GetPlayerController().GetActivePowerup<LessIciclePowerup>();
            if (lessIciclePowerup != null) {
                // percentLess is treated as a percentage. A value of 30 gives 1 - 0.3 = 0.7, so
                // icicles fall in about 70% of sections.
                fallingProbability = 1f - 0.01f * lessIciclePowerup.lessIciclePowerupDescription.percentLess;
            }

            // put a few icicles above the character
            if (Random.value <= fallingProbability) {
                for (int y = 0; y < fallingIciclesSectionDescription.iciclesToFall; y++) {

                    GameObject icicleObject = RandomUtils.PickRandomFromArray(icicles);
                    // Removing each pick stops the same icicle being chosen twice, and leaves the
                    // list holding only the icicles that won't fall.
                    icicles.Remove(icicleObject);

                    TrackObjectAnimationPlayer animationPlayer = icicleObject.AddComponent<TrackObjectAnimationPlayer>();
                    animationPlayer.animationName = fallingIciclesSectionDescription.animationName;
                    // Each falling icicle measures the distance from its own transform, so the
                    // icicles trigger independently.
                    animationPlayer.requirement = new DistanceToPlayerRequirement(fallingIciclesSectionDescription.distanceToPlayer, icicleObject.transform);

                    // turn off renderer
                    icicleObject.renderer.enabled = false;
                }

                // disable the remaining icicles (same as with enemies, see them and we need them loaded for physics to work)
                foreach (GameObject icicle in icicles)
                {
                    icicle.SetActive(false);
                }
            }
            else {
                // disable all icicles
                foreach (GameObject icicle in icicles) {
                    icicle.SetActive (false);
                }
            }
        }
    }
}
