/*
 * Base data for a fish pickup type: prefab paths, fishCount and the upgrade that governs its
 * appearance. GetAppearPercentage reads the local player's level in that upgrade, finds the
 * nearest level entry naming this type, and returns its chance once the travelled distance reaches
 * the entry's distance.
 */
using UnityEngine;
using Upgrades;
using Upgrades.Descriptions;

public abstract class FishPickupDescription : Description {

	public string prefabName;
	public string flyconPrefabName;

	public UpgradeDescription _fishUpgradeDescription;
	public int fishCount;

	public int fishUpgradeDescriptionId = 301;

	public FishPickupDescription()
	{
	}

	public Upgrades.Descriptions.UpgradeDescription fishUpgradeDescription
	{
		get
		{
			// Only a non-null lookup is cached, so a failed lookup is repeated on each access.
			if (_fishUpgradeDescription == null) {
				_fishUpgradeDescription = UpgradeDatabase.FindUpgradeDescription (fishUpgradeDescriptionId);
			}
			return _fishUpgradeDescription;
		}
	}

	public virtual float GetAppearPercentage (LevelContext levelContext) {
		Upgrades.Upgrade fishUpgrade = levelContext.GetLocalPlayer ().GetUpgrade(fishUpgradeDescription);
		
		FishPickupTypeUpgradeComponent fishPickupTypeComponent = GetLatestMatchingFishPickupTypeUpgradeComponent(fishUpgrade.level);
		
		// Example: a matching entry with distance 500 and chance 10 gives 0 at 400 travelled and
		// 10 at 600.
		if (fishPickupTypeComponent != null && levelContext.distanceTravelled >= fishPickupTypeComponent.distance) {
			return fishPickupTypeComponent.chancePercent;
		}
		
		return 0.0f;
	}

	public FishPickupTypeUpgradeComponent GetLatestMatchingFishPickupTypeUpgradeComponent(int level)
	{
		// A level without an entry for this exact instance falls back to the nearest lower level;
		// null means none down to level 0.
		for(int i = level; i >= 0; i--) {
			FishPickupTypeUpgradeComponent component = fishUpgradeDescription.levels[i].GetUpgradeComponent<FishPickupTypeUpgradeComponent>();
			if (component != null) {
				if(component.fishPickupDescription == this) {
					return component;
				}
			}
		}
		return null;
	}
}
