/*
 * Defines a shop penguin with a cost and a yearly time-limited shop window, along with its name,
 * prefab paths, icon and feed keys.
 */
using UnityEngine;

public class PumpkinPenguinDescription : PenguinDescription {
	
	public PumpkinPenguinDescription(int id) : base (id) {
		_name = "Pumguin";

		selectionPenguinName = "CharacterSelection/penguin_pumpkin";
		ingamePenguinName = "CharacterIngame/penguin_pumpkin";

		iconName = "superpenguin_fb_feed_08";
		
		SetPurchasableCost(80000);

		// The window starts on day 1 of month 10 and lasts 31 days, checked by AvailableInShop
		// through GetShopExpireDate.
		shopAvailableMonth = 10;
		shopAvailableDay = 1;
		shopAvailableDurationDays = 31;

		unlockFeedMessage = "UnlockPenguinFeedMessage2008";
		unlockFeedCaption = "UnlockPenguinFeedCaption2008";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2008";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2008";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2008";
	}	
}
