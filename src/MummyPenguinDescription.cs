/*
 * Defines one penguin by filling the base description's fields in its constructor: display name,
 * selection and in-game prefab paths, feed icon, shop cost and the unlock feed message keys.
 */
using UnityEngine;

public class MummyPenguinDescription : PenguinDescription {

	public MummyPenguinDescription(int id) : base (id) {
		_name = "Mummy Penguin";

		selectionPenguinName = "CharacterSelection/penguin_mummy";
		ingamePenguinName = "CharacterIngame/penguin_mummy";

		iconName = "superpenguin_fb_feed_09";
		
		SetPurchasableCost(200000);

		unlockFeedMessage = "UnlockPenguinFeedMessage2009";
		unlockFeedCaption = "UnlockPenguinFeedCaption2009";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2009";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2009";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2009";
	}	
}
