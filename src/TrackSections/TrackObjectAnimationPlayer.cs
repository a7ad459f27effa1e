using UnityEngine;
using Requirements;

namespace TrackSections {
	/// <summary>
	/// Plays a track object's animation once, as soon as its requirement holds (at once without
	/// one), and shows the object's renderer then.
	/// </summary>
	public class TrackObjectAnimationPlayer : MonoBehaviour {
		public string animationName;
		public Requirement requirement;

		public void Update() {
			if (requirement != null && !requirement.IsSatisfied(MainGame.instance.levelContext)) {
				return;
			}
			if (renderer != null) {
				renderer.enabled = true;
			}
			Animation animationComponent = GetComponentInChildren<Animation>();
			if (animationComponent != null) {
				animationComponent.Play(animationName);
			}
			enabled = false;
		}
	}
}
