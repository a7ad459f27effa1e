/*
 * Shows one Upgrade as a shop row with a price and description, or a fully-upgraded text, plus an
 * icon and level stars. Refresh rebuilds the row from the upgrade. A purchase buys the next level,
 * refreshes the row, animates the newly lit star, plays a sound, dispatches an upgrade event and
 * logs analytics.
 */
using UnityEngine;
using Upgrades;
using Upgrades.Descriptions;
using Utils;

public class UpgradeEntry : PurchaseMenuElement {

	public Upgrade upgrade;

	public UILabel priceLabel;
	public UILabel descriptionLabel;
	public UILabel fullyUpgradedDescriptionLabel;
	public GameObject buyButton;

	public UISprite iconSprite;

	public UISprite[] levelSprites;

	public AudioClip buyAudioClip;

	public string levelOnSpriteName = "star_gold";
	public string levelOffSpriteName = "star_grey";

	public override void Start(){
		base.Start();
		Refresh();
	}
	
	private void Refresh(){
		if(upgrade != null){
			UpgradeLevelDescription nextUpgradeLevelDescription = upgrade.GetNextUpgradeLevelDescription();
			
			// A null next level means the upgrade is at its maximum, which swaps the buy button
			// and description for the fully-upgraded label.
			bool isNotMaxLevel = nextUpgradeLevelDescription != null; 

			buyButton.SetActive(isNotMaxLevel);
			descriptionLabel.gameObject.SetActive(isNotMaxLevel);
			fullyUpgradedDescriptionLabel.gameObject.SetActive(!isNotMaxLevel);
			
			
			if(isNotMaxLevel){
				priceLabel.text = nextUpgradeLevelDescription.cost.ToString();
				descriptionLabel.text = nextUpgradeLevelDescription.description.Get();
			} else {
				fullyUpgradedDescriptionLabel.text = upgrade.upgradeDescription.fullyUpgradedDescription.Get();
			}
			
			iconSprite.spriteName = upgrade.upgradeDescription.iconName;
			iconSprite.MakePixelPerfect();
			
			RefreshLevel();
		}
	}

	private void RefreshLevel(){
		for(int i = 0; i < levelSprites.Length; i++){
			// Star i is lit while i is at most level, so level 0 already lights the first star; at
			// level 2 with five sprites, stars 0 to 2 are gold and 3 and 4 grey.
			if(i > upgrade.level){
				levelSprites[i].spriteName = levelOffSpriteName;
			} else {
				levelSprites[i].spriteName = levelOnSpriteName;
			}
		}
	}

	public void TryToPurchaseNextUpgrade(){
		if(upgrade.CanPurchaseNextUpgrade()){
			upgrade.PurchaseNextUpgrade();

			Refresh();

			// The stars are indexed by the new level, so levelSprites needs more entries than the
			// highest level reached.
			GameObject sprite = levelSprites[upgrade.level].gameObject;
			iTween.Stop(sprite);
			iTween.ScaleFrom(sprite, iTween.Hash("scale", sprite.transform.localScale * 4f, "time", 1f, "easetype", iTween.EaseType.easeOutElastic ) );
			
			NGUITools.PlaySound(buyAudioClip);

			GameEvents.UpgradePurchaseEvent.Dispatch(MainController.instance.gameEventDispatcher, upgrade);

			AnalyticsManager.AddEventParam("UpgradeId", upgrade.upgradeDescription.id.ToString());
			AnalyticsManager.AddEventParam("Level", upgrade.level.ToString());
			AnalyticsManager.LogEvent("Upgraded");
		} else if(!upgrade.IsFullyUpgraded() && purchaseMenuBase != null){
			purchaseMenuBase.ShowNotEnoughCoinsMenu();
		}
	}
}
