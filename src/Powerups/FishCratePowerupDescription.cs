/*
 * Describes the in-game fish crate powerup, which lasts 3 seconds and pays 20 fish by default.
 * FishCratePowerup and ActivePowerup take the count and duration from the linked upgrade when the
 * player has one.
 */
using UnityEngine;

namespace Powerups
{
	public class FishCratePowerupDescription : Powerups.PowerupDescription
	{
		public int defaultFishCount;

		public FishCratePowerupDescription(int id) : base(id)
		{
			duration = 3;
			
			name = "PowerupFishCrateName";
			
			iconName = "powerup_fishcrate";
			
			availableInGame = true;
			
			defaultFishCount = 20;

			linkedUpgradeDescriptionId = 306;
		}

		public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.AddComponent<FishCratePowerup>();
		}

		public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.GetComponent<FishCratePowerup>();
		}
	}
}
