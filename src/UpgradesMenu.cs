/*
 * Builds the upgrades grid. On Start and on every later enable, it instantiates one entry per IAP
 * whose first item is a powerup, then one UpgradeEntry per local-player upgrade. On disable it
 * destroys these spawned entries. Children already in the grid at Start are recorded as predefined
 * and kept.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Powerups;
using Upgrades;


public class UpgradesMenu : PurchaseMenuBase {

	public GameObject powerupEntryPrefab;
	public UpgradeEntry upgradeEntry;
	public Grid upgradeEntryGrid;
	public UIDraggablePanel upgradeDraggablePanel;

	public MenuBase cashMenu;
	bool started = false;

	public List<Transform> predefinedEntries = new List<Transform>();
	
	void Start () {
		foreach(Transform entry in upgradeEntryGrid.transform){
			predefinedEntries.Add(entry);
		}
		
		started = true;
		RefreshEntries();
	}
	
	void OnEnable(){
		if(started){
			RefreshEntries();
		}

		AnalyticsManager.LogScreen("Upgrade Screen");

	}

	void OnDisable(){
		foreach(Transform child in upgradeEntryGrid.transform){
			if(!predefinedEntries.Contains(child)){
				Destroy(child.gameObject);
			}
		}
	}

	public void RefreshEntries(){
		// Spawned entries are named with consecutive numbers from 10 upward, so two powerup IAPs
		// and three upgrades give the names 10 through 14.
		int siblingIndex = 10;

		List<IAPDescription> descriptions = DescriptionDatabase.FindDescriptions<IAPDescription>();

		foreach(IAPDescription iapDescription in descriptions){
			// Only the first item of each IAP is checked, so itemDescriptions must not be empty;
			// IAPs whose first item is not a PowerupDescription get no entry.
			PowerupDescription powerupDescription = iapDescription.itemDescriptions[0] as PowerupDescription;			
			if(powerupDescription != null){
				GameObject instance = Utils.GameObjectUtils.InstantiateGameObject(powerupEntryPrefab.gameObject, upgradeEntryGrid.transform);
				PowerupShopEntry powerupEntryInstance = instance.GetComponent<PowerupShopEntry>();
				
				powerupEntryInstance.SetIAP(iapDescription, IAPManager.instance.FindPurchasableProduct(iapDescription.skuId) , powerupDescription );
				instance.name = siblingIndex.ToString();
				siblingIndex++;
			}
		}

		Upgrade[] upgrades = MainController.instance.localPlayer.upgradeGroup.upgrades;
		
		foreach(Upgrade upgrade in upgrades){
			
			GameObject instance = Utils.GameObjectUtils.InstantiateGameObject(upgradeEntry.gameObject, upgradeEntryGrid.transform);
			UpgradeEntry upgradeEntryInstance = instance.GetComponent<UpgradeEntry>();
			upgradeEntryInstance.upgrade = upgrade;
			instance.name = siblingIndex.ToString();
			siblingIndex++;
		}
		
		ResetPosition();
	}

	public void ResetPosition(){
		upgradeEntryGrid.Reposition();
		upgradeDraggablePanel.ResetPosition();
	}
}
