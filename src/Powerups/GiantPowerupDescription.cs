/*
 * Static settings for the giant powerup: six seconds, available in game and linked to upgrade 302.
 * It is acted out by a GiantPowerup component, which CreateActivePowerup reuses or adds on the
 * player.
 */
using UnityEngine;

namespace Powerups
{
	public class GiantPowerupDescription : PowerupDescription
	{
		public GiantPowerupDescription(int id) : base(id)
		{
			this.duration = 6f;
			this.name = "PowerupInvincibleName";
			this.iconName = "powerup_invincibility";
			this.availableInGame = true;
			this.linkedUpgradeDescriptionId = 302;
		}

		public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.AddComponent<GiantPowerup>();
		}

		public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.GetComponent<GiantPowerup>();
		}
	}
}
