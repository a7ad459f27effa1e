/*
 * Describes the rocket ride that can appear in game: 200 units of flight by default, linked
 * upgrade 307, and the rocket part shown on the penguin. The boosters derive from it.
 */
using UnityEngine;

namespace Powerups
{
	public class RocketPowerupDescription : PowerupDescription
	{
		public float defaultDistance;

		public string rocketPartName;

		public RocketPowerupDescription(int id) : base(id)
		{
			this.duration = 0f;
			this.name = "PowerupRocketRideName";
			this.iconName = "powerup_rocket";
			this.availableInGame = true;
			this.defaultDistance = 200f;
			this.linkedUpgradeDescriptionId = 307;
			this.rocketPartName = "rocket";
		}

		/// <summary>
		/// Overridden because duration is 0 here, yet the ride is not permanent; it ends by
		/// distance in RocketPowerup.
		/// </summary>
		public override bool IsPermanent()
		{
			return false;
		}

		public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.AddComponent<RocketPowerup>();
		}

		public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.GetComponent<RocketPowerup>();
		}
	}
}
