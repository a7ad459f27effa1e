/*
 * Describes a penguin that sets no purchase cost; it fills in name, prefab paths, icon and feed
 * keys, and its unlock rests on HasFacebookLikeRequirement.
 */
using UnityEngine;

public class YellowPenguinDescription : PenguinDescription {
	
	public YellowPenguinDescription(int id) : base (id) {
		_name = "Ekil";

		selectionPenguinName = "CharacterSelection/penguin_yellow";
		ingamePenguinName = "CharacterIngame/penguin_yellow";

		iconName = "superpenguin_fb_feed_02";

		unlockFeedMessage = "UnlockPenguinFeedMessage2003";
		unlockFeedCaption = "UnlockPenguinFeedCaption2003";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2003";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2003";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2003";
	}

	/// <summary>
	/// The base version only builds a requirement when IsPurchasable is true, so this override
	/// makes RequiresUnlock true without a price.
	/// </summary>
	protected override Requirements.Requirement CreateUnlockRequirement(){
		return new Requirements.HasFacebookLikeRequirement();
	}
}
