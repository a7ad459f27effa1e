/*
 * Defines one penguin by filling the base description's fields in its constructor: display name,
 * selection and in-game prefab paths, feed icon, shop cost and the unlock feed message keys.
 */
using UnityEngine;

public class PlatypusPenguinDescription : PenguinDescription {

	public PlatypusPenguinDescription(int id) : base (id) {
		_name = "Placido the Platypus";
		selectionPenguinName = "CharacterSelection/penguin_platypus";
		ingamePenguinName = "CharacterIngame/penguin_platypus";

		iconName = "superpenguin_fb_feed_06";
		
		SetPurchasableCost(100000);

		unlockFeedMessage = "UnlockPenguinFeedMessage2007";
		unlockFeedCaption = "UnlockPenguinFeedCaption2007";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2007";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2007";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2007";
	}	
}
