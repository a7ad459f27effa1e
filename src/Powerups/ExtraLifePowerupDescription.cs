/*
 * Describes the extra life powerup, which is shop-only for 1000 and has duration 0. It is backed
 * by an ExtraLifePowerup component added to or found on a given object.
 */
using UnityEngine;

namespace Powerups
{
	public class ExtraLifePowerupDescription : Powerups.PowerupDescription
	{
		public ExtraLifePowerupDescription(int id) : base(id)
		{
			duration = 0;
			
			name = "PowerupExtraLifeName";
			
			iconName = "extralife";
			
			availableInGame = false;

			SetPurchasableCost(1000);

			shopBooster = new ShopBoosterComponent("(used when player dies) penguin gets revived after death");
		}

		/// <summary>
		/// Each call adds another component, while the Get method below only looks one up.
		/// </summary>
		public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.AddComponent<ExtraLifePowerup>();
		}

		public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.GetComponent<ExtraLifePowerup>();
		}
	}
}
