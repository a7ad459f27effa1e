/*
 * Defines one penguin by filling the base description's fields in its constructor: display name,
 * selection and in-game prefab paths, feed icon, shop cost and the unlock feed message keys.
 */
using UnityEngine;

public class PurplePenguinDescription : PenguinDescription {

	public PurplePenguinDescription(int id) : base (id) {
		_name = "Ribbon";

		selectionPenguinName = "CharacterSelection/penguin_purple";
		ingamePenguinName = "CharacterIngame/penguin_purple";

		iconName = "superpenguin_fb_feed_03";	

		SetPurchasableCost(5000);		

		unlockFeedMessage = "UnlockPenguinFeedMessage2002";
		unlockFeedCaption = "UnlockPenguinFeedCaption2002";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2002";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2002";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2002";
	}	
}
