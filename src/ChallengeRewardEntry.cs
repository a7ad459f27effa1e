/*
 * Displays one weekly challenge reward row: a localized name with a count prefix, a newly created
 * icon, and a background sprite chosen by the claimed state. Each Refresh destroys the old icon
 * before creating a new one, and OnDisable clears it as well.
 */
using UnityEngine;
using Utils;

public class ChallengeRewardEntry : MonoBehaviour {
	public UILabel nameLabel;
	public Transform iconContainer;
	public UISprite bgSprite;
	public string completedSpriteName = "challengeypanelComplete";
	
	private ChallengeRewardItem rewardItem;
	private bool claimed;
	private string defaultSpriteName;

	public void SetChallengeRewardItem(ChallengeRewardItem rewardItem, bool claimed) {
		this.rewardItem = rewardItem;
		this.claimed = claimed;

		Refresh();
	}
	
	public void SetClaimed() {
		claimed = true;

		Refresh();
	}

	public void Refresh () {
		RemoveIcon();
		
		string displayName = LocalizationUtils.Get(rewardItem.itemDescription.name);
		// A count above one prefixes the name; a count of 3 puts "3 x " before the name.
		if (rewardItem.count > 1)
			displayName = rewardItem.count + " x " + displayName;
		nameLabel.text = displayName;
		
		GameObject rewardGO = rewardItem.itemDescription.CreateIcon();
		if (rewardGO != null) {
			GameObjectUtils.AttachGameObjectToParent(rewardGO.transform, iconContainer, true);
		}
		
		// The background shows the completed sprite while claimed, else the sprite it had first.
		if (defaultSpriteName == null)
			defaultSpriteName = bgSprite.spriteName;
		bgSprite.spriteName = claimed ? completedSpriteName : defaultSpriteName;
	}

	private void RemoveIcon () {
		GameObjectUtils.DestroyAllChildren(iconContainer);
	}

	private void OnDisable() {
		RemoveIcon();
	}
}
