/*
 * Defines one penguin by filling the base description's fields in its constructor: display name,
 * selection and in-game prefab paths, feed icon, shop cost and the unlock feed message keys.
 */
using UnityEngine;

public class BeaverPenguinDescription : PenguinDescription {

	public BeaverPenguinDescription(int id) : base (id) {
		_name = "Justin the beaver";

		selectionPenguinName = "CharacterSelection/penguin_beaver";
		ingamePenguinName = "CharacterIngame/penguin_beaver";

		iconName = "superpenguin_fb_feed_07";
		
		SetPurchasableCost(75000);

		unlockFeedMessage = "UnlockPenguinFeedMessage2008";
		unlockFeedCaption = "UnlockPenguinFeedCaption2008";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2008";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2008";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2008";
	}	
}
