/*
 * Static settings for the fish magnet: a six-second in-game powerup linked to upgrade 304. Its two
 * overrides let CreateActivePowerup reuse an existing FishMagnetPowerup on the player or add one.
 */
using UnityEngine;

namespace Powerups
{
	public class FishMagnetPowerupDescription : PowerupDescription
	{
		public FishMagnetPowerupDescription(int id) : base(id)
		{
			this.duration = 6f;
			this.name = "PowerupFishSuckerName";
			this.iconName = "powerup_fishsucker";
			this.availableInGame = true;
			this.linkedUpgradeDescriptionId = 304;
		}

		public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.AddComponent<FishMagnetPowerup>();
		}

		public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.GetComponent<FishMagnetPowerup>();
		}
	}
}
