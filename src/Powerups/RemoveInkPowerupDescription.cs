/*
 * Shop-only booster acted out by a RemoveInkPowerup component. Its zero duration makes it count as
 * permanent, and its booster text is what makes it available in shop.
 */
using UnityEngine;

namespace Powerups
{
	public class RemoveInkPowerupDescription : PowerupDescription
	{
		public RemoveInkPowerupDescription(int id) : base(id)
		{
			this.duration = 0f;
			this.SetPurchasableCost(500);
			this.name = "PowerupNoInkSplatsName";
			this.iconName = "no_ink";
			this.availableInGame = false;
			this.shopBooster = new ShopBoosterComponent("ink won't splatter onto the screen by colliding with a octopus");
		}

		public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.AddComponent<RemoveInkPowerup>();
		}

		public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.GetComponent<RemoveInkPowerup>();
		}
	}
}
