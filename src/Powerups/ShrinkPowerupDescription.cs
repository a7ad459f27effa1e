/*
 * Ten-second in-game powerup that shrinks the player through ShrinkPowerup. No linked upgrade id
 * is set, so linkedUpgradeDescription returns null.
 */
using UnityEngine;

namespace Powerups
{
	public class ShrinkPowerupDescription : PowerupDescription
	{
		public ShrinkPowerupDescription(int id) : base(id)
		{
			this.duration = 10f;
			this.name = "PowerupMiniMeName";
			this.iconName = "powerup_mini";
			this.availableInGame = true;
		}

		public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.AddComponent<ShrinkPowerup>();
		}

		public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.GetComponent<ShrinkPowerup>();
		}
	}
}
