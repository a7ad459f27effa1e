/*
 * Describes a penguin that sets no purchase cost. Its unlock instead rests on
 * HasPurchasedBestValueCoinsRequirement, and it fills in name, prefab paths, icon and feed keys.
 */
using UnityEngine;

public class NinjaPenguinDescription : PenguinDescription {
	
	public NinjaPenguinDescription(int id) : base (id) {
		_name = "Pirate Sparrow";

		selectionPenguinName = "CharacterSelection/penguin_ninja";
		ingamePenguinName = "CharacterIngame/penguin_ninja";

		iconName = "superpenguin_fb_feed_04";

		unlockFeedMessage = "UnlockPenguinFeedMessage2009";
		unlockFeedCaption = "UnlockPenguinFeedCaption2009";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2009";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2009";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2009";
	}	

	/// <summary>
	/// The base version only builds a requirement when IsPurchasable is true, so this override
	/// makes RequiresUnlock true without a price.
	/// </summary>
	protected override Requirements.Requirement CreateUnlockRequirement(){
		return new Requirements.HasPurchasedBestValueCoinsRequirement();
	}
}
