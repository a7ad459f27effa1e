/*
 * A track section that, during initialize, attaches a TrackObjectAnimationPlayer to one of its
 * objects and gives it an animation name and an optional start requirement. The object to animate
 * and the requirement are looked up lazily through virtual methods and then cached. Subclasses
 * change the behaviour by overriding GetGameObjectToAnimate, GetRequirementToAnimate or
 * GetAnimationName.
 */
using UnityEngine;
using Requirements;

namespace TrackSections {
	public class AnimatedSection: GameObjectSection {

		Requirement _requirement;
        GameObject _animateGameObject;

        public AnimatedSection (TrackSectionDescription trackSectionDescription, string[] gameObjectNames): base (trackSectionDescription, gameObjectNames) {
		}

		public override void initialize(LevelContext levelContext) {
			base.initialize (levelContext);
			TrackObjectAnimationPlayer trackObjectAnimationPlayer = animateGameObject.AddComponent<TrackObjectAnimationPlayer>();
			trackObjectAnimationPlayer.animationName = GetAnimationName();
			// A null requirement, which the base GetRequirementToAnimate returns, is passed
			// through unchanged.
			trackObjectAnimationPlayer.requirement = this.requirement;
		}

		public AnimatedSectionDescription animatedSectionDescription {
			get {
				return (AnimatedSectionDescription)trackSectionDescription;
			}
		}

		public Requirement requirement {
			get {
				// Only a non-null result is cached. A null result means the virtual method is
				// called again on every access.
				if (_requirement == null) {
					_requirement = GetRequirementToAnimate();
				}
				return _requirement;
			}
		}

        public GameObject animateGameObject {
            get {
                // The object is cached once found. For random overrides such as
                // FallingPillarSection, this keeps the same object for both the animation player
                // and the distance requirement.
                if (_animateGameObject == null) {
                    _animateGameObject = GetGameObjectToAnimate();
                }
                return _animateGameObject;
            }
        }

		protected virtual GameObject GetGameObjectToAnimate() {
            GameObject gameObjectToAnimate = gameObject;
            // Without animateObjectName the whole section object is animated. Otherwise the child
            // with that name is animated.
            if (animatedSectionDescription.animateObjectName != null) {
                gameObjectToAnimate = gameObject.transform.FindChild(animatedSectionDescription.animateObjectName).gameObject;
            }
            return gameObjectToAnimate;
        }

		public virtual Requirement GetRequirementToAnimate() {
			return null;
		}

		public virtual string GetAnimationName() {
			return animatedSectionDescription.animationName;
		}
    }

}
