/*
 * Describes a penguin that sets no purchase cost. Its unlock instead rests on
 * HasPurchasedBestValueCoinsRequirement.
 */
using UnityEngine;

public class CatPenguinDescription : PenguinDescription {
	
	public CatPenguinDescription(int id) : base (id) {
		_name = "Nya";
		
		selectionPenguinName = "CharacterSelection/penguin_cat";
		ingamePenguinName = "CharacterIngame/penguin_cat";
		
		iconName = "superpenguin_fb_feed_12";

		unlockFeedMessage = "UnlockPenguinFeedMessage2014";
		unlockFeedCaption = "UnlockPenguinFeedCaption2014";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2014";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2014";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2014";
	}

	/// <summary>
	/// The base version only builds a requirement when IsPurchasable is true, so this override
	/// makes RequiresUnlock true without a price.
	/// </summary>
	protected override Requirements.Requirement CreateUnlockRequirement(){
		return new Requirements.HasPurchasedBestValueCoinsRequirement();
	}
}
