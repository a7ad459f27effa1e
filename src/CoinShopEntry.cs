/*
 * Shop row for a coin pack: if the item description is a CoinPackDescription, it shows the coin
 * amount and, when one is set, the pack's icon sized pixel perfect.
 */
using UnityEngine;

public class CoinShopEntry : IAPShopEntry {
	public UILabel coinsLabel;

	public CoinPackDescription coinPackDescription { get { return this.itemDescription as CoinPackDescription; } }
    
    public override void RefreshItemSpecificUI() {
        if (coinPackDescription != null) {
			coinsLabel.text = coinPackDescription.coins.ToString();

			if (coinPackDescription.iconName != null) {
                iconSprite.spriteName = coinPackDescription.iconName;
                iconSprite.MakePixelPerfect();
            }
        }
    }
}
