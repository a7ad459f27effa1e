/*
 * Defines one penguin by filling the base description's fields in its constructor: display name,
 * prefab paths, feed icon, shop cost and the unlock feed message keys.
 */
using UnityEngine;

public class RedPenguinDescription : PenguinDescription {

	public RedPenguinDescription(int id) : base (id) {
		_name = "Fury";

		selectionPenguinName = "CharacterSelection/penguin_red";
		ingamePenguinName = "CharacterIngame/penguin_red";

		iconName = "superpenguin_fb_feed_01";

		SetPurchasableCost(25000);

		unlockFeedMessage = "UnlockPenguinFeedMessage2001";
		unlockFeedCaption = "UnlockPenguinFeedCaption2001";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2001";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2001";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2001";
	}	
}
