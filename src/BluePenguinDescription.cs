/*
 * Describes the default penguin, with isDefault set. It fills in name, prefab paths, icon and feed
 * keys without calling SetPurchasableCost or overriding the unlock requirement.
 */
using UnityEngine;

public class BluePenguinDescription : PenguinDescription {

	public BluePenguinDescription(int id) : base (id) {
		_name = "Blue";
		
		selectionPenguinName = "CharacterSelection/penguin_blue";
		ingamePenguinName = "CharacterIngame/penguin_blue";
		
		iconName = "superpenguin_fb_feed_02";

		isDefault = true;

		unlockFeedMessage = "UnlockPenguinFeedMessage2004";
		unlockFeedCaption = "UnlockPenguinFeedCaption2004";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2004";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2004";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2004";
	}	
}
