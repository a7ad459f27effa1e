/*
 * Defines a shop penguin with a cost and a yearly time-limited shop window, along with its name,
 * prefab paths, icon and feed keys.
 */
using UnityEngine;

public class XmasPenguinDescription : PenguinDescription {
	
	public XmasPenguinDescription(int id) : base (id) {
		_name = "Xmas Penguin";

		selectionPenguinName = "CharacterSelection/penguin_xmas";
		ingamePenguinName = "CharacterIngame/penguin_xmas";
		
		iconName = "superpenguin_fb_feed_10";
		
		SetPurchasableCost(150000);
		
		// The 31-day window from day 1 of month 12 crosses the year end, so the expire date lands
		// on day 1 of month 1 of the next year.
		shopAvailableMonth = 12;
		shopAvailableDay = 1;
		shopAvailableDurationDays = 31;

		unlockFeedMessage = "UnlockPenguinFeedMessage2010";
		unlockFeedCaption = "UnlockPenguinFeedCaption2010";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText20010";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2010";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2010";
	}	
}
