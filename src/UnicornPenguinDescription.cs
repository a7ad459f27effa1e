/*
 * Defines one penguin by filling the base description's fields in its constructor: display name,
 * selection and in-game prefab paths, feed icon, shop cost and the unlock feed message keys.
 */
using UnityEngine;

public class UnicornPenguinDescription : PenguinDescription {
	
	public UnicornPenguinDescription(int id) : base (id) {
		_name = "Unicorn Penguin";

		selectionPenguinName = "CharacterSelection/penguin_unicorn";
		ingamePenguinName = "CharacterIngame/penguin_unicorn";
		iconName = "superpenguin_fb_feed_13";

		SetPurchasableCost(400000);

		unlockFeedMessage = "UnlockPenguinFeedMessage2015";
		unlockFeedCaption = "UnlockPenguinFeedCaption2015";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2015";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2015";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2015";
	}	
}
