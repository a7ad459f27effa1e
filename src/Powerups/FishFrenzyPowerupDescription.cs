/*
 * Static settings for the fish frenzy powerup: a four-second in-game powerup tied to linked
 * upgrade 303, whose active behaviour lives in FishFrenzyPowerup.
 */
using UnityEngine;

namespace Powerups
{
	public class FishFrenzyPowerupDescription : PowerupDescription
	{
		public FishPickupDescription fishFrenzyPickupDescription;

		public FishFrenzyPowerupDescription(int id) : base(id)
		{
			this.duration = 4f;
			this.name = "PowerupFishBonusName";
			this.iconName = "powerup_fishfrenzy";
			this.availableInGame = true;
			this.linkedUpgradeDescriptionId = 303;
			// Looked up once at construction, so FishPickupGenerator must already be able to
			// supply it when the registry is built.
			this.fishFrenzyPickupDescription = FishPickupGenerator.GetFishPickupDescription<RedFishPickupDescription>();
		}

		public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.AddComponent<FishFrenzyPowerup>();
		}

		public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.GetComponent<FishFrenzyPowerup>();
		}
	}
}
