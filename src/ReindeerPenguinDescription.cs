/*
 * Defines one penguin by filling the base description's fields in its constructor: display name,
 * selection and in-game prefab paths, feed icon, shop cost and the unlock feed message keys.
 */
using UnityEngine;

public class ReindeerPenguinDescription : PenguinDescription {
	
	public ReindeerPenguinDescription(int id) : base (id) {
		_name = "Rudolph";

		selectionPenguinName = "CharacterSelection/penguin_reindeer";
		ingamePenguinName = "CharacterIngame/penguin_reindeer";

		iconName = "superpenguin_fb_feed_11";
		
		SetPurchasableCost(150000);

		unlockFeedMessage = "UnlockPenguinFeedMessage2011";
		unlockFeedCaption = "UnlockPenguinFeedCaption2011";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2011";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2011";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2011";
	}	
}
