/*
 * Plays a reward reveal: it places an optional mystery box icon and the reward icon in their
 * containers, labels the reward, activates itself and plays an animation, then deactivates itself
 * when the animation stops. Deactivation runs OnDisable, which destroys both icons so the next
 * reward starts empty. ChallengeMenu waits on this deactivation.
 */
using UnityEngine;
using System.Collections;
using Utils;

public class ChallengeMysteryBoxOpen : MonoBehaviour {
	public Transform mysteryBoxContainer;
	public Transform contentContainer;

	public UILabel nameLabel;

	private Animation activeAnimation;
	
	public void ShowMysteryBox(MysteryBoxDescription mysteryBoxDescription, ChallengeRewardItem rewardItem) {
		if (mysteryBoxDescription != null) {
			GameObject mysteryBoxGO = mysteryBoxDescription.CreateIcon();
			activeAnimation = mysteryBoxGO.GetComponentInChildren<Animation>();
			GameObjectUtils.AttachGameObjectToParent(mysteryBoxGO.transform, mysteryBoxContainer, true);
		} else {
			// Without a box, the content container's own animation is the one played.
			activeAnimation = contentContainer.animation;
		}

		GameObject rewardGO = rewardItem.itemDescription.CreateIcon();
		if (rewardGO != null) {
			GameObjectUtils.AttachGameObjectToParent(rewardGO.transform, contentContainer, true);
		}
		
		string displayName = LocalizationUtils.Get(rewardItem.itemDescription.name);
		if (rewardItem.count > 1)
			displayName = rewardItem.count + " x " + displayName;
		nameLabel.text = displayName;

		if (rewardItem != null) {
			gameObject.SetActive(true);
			StartCoroutine(WaitForAnimationToFinish());
		} else {
			gameObject.SetActive(false);
		}
	}
	
	public void ShowRewardItem(ChallengeRewardItem rewardItem) {
		ShowMysteryBox(null, rewardItem);
	}

	private IEnumerator WaitForAnimationToFinish () {		
		// "open" is played only if the animation has that clip; if nothing plays, the loop ends at
		// once and the popup closes.
		if (activeAnimation.GetClip("open") != null)
			activeAnimation.Play("open");
		
		while (activeAnimation.isPlaying) {
			yield return null;
		}

		gameObject.SetActive(false);
	}

	private void RemoveIcon () {
		GameObjectUtils.DestroyAllChildren(mysteryBoxContainer);
		GameObjectUtils.DestroyAllChildren(contentContainer);
	}

	private void OnDisable() {
		activeAnimation = null;
		RemoveIcon();
	}
}
