/*
 * Pays out a crate of fish once, using the linked upgrade's fish count when one applies.
 */
using UnityEngine;
using Powerups;
using Upgrades;
using Upgrades.Descriptions;

public class FishCratePowerup : ActivePowerup
{
	public FishCratePowerupDescription fishCratePowerupDescription
	{
		get
		{
			return powerupDescription as FishCratePowerupDescription;
		}
	}

	private int GetFishCount ()
	{
		// The latest upgrade component wins; without one, the description's default count is used.
		if (upgrade != null) {
			FishCrateCountUpgradeComponent fishCrateCountUpgradeComponent = upgrade.GetLatestAppearingUpgradeComponent<FishCrateCountUpgradeComponent> ();
			if (fishCrateCountUpgradeComponent != null) {
				return fishCrateCountUpgradeComponent.fishCount;
			}
		}
		
		return fishCratePowerupDescription.defaultFishCount;
	}

	protected override void UpdateNormal()
	{
		// Runs only when no start animation is set, and Finish disables the component so the
		// reward is paid once.
		if (powerupStartAnimation == null) {
			MainGame.instance.RewardCoinsWithFlycons (GetFishCount ());
			Finish ();
		}
	}
}
