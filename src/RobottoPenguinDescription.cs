/*
 * Defines one penguin by filling the base description's fields in its constructor: display name,
 * selection and in-game prefab paths, feed icon, shop cost and the unlock feed message keys.
 */
using UnityEngine;

public class RobottoPenguinDescription : PenguinDescription {

	public RobottoPenguinDescription(int id) : base (id) {
		_name = "PenBot 5000";
		selectionPenguinName = "CharacterSelection/penguin_robotto";
		ingamePenguinName = "CharacterIngame/penguin_robotto";

		iconName = "superpenguin_fb_feed_05";
		
		SetPurchasableCost(75000);

		unlockFeedMessage = "UnlockPenguinFeedMessage2006";
		unlockFeedCaption = "UnlockPenguinFeedCaption2006";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2006";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2006";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2006";
	}	
}
