/*
 * Shared base for the shop rocket boosters. They reuse the rocket flight with their own distance,
 * cost, text and part, and can extend a flight already in progress.
 */
namespace Powerups
{
	public abstract class RocketBoosterPowerupDescription : RocketPowerupDescription
	{
		public RocketBoosterPowerupDescription(int id, string name, string iconName, int distance, int cost) : base(id)
		{
			this.name = name;
			this.iconName = iconName;
			this.availableInGame = false;
			this.SetPurchasableCost(cost);
			this.defaultDistance = (float)distance;
			// The text is built from the float distance, so 300 gives "rocket forward 300 meters
			// from the start!".
			this.shopBooster = new ShopBoosterComponent("rocket forward " + this.defaultDistance + " meters from the start!");
			this.rocketPartName = "rocket2";
			// Zero switches off linkedUpgradeDescription for the boosters.
			this.linkedUpgradeDescriptionId = 0;
		}

		public override bool TryToApplyPowerup(MonsterController playerController)
		{
			RocketPowerup rocketPowerup = playerController.GetComponent<RocketPowerup>();
			if (rocketPowerup != null && rocketPowerup.enabled)
			{
				// When a rocket is already flying, the boost lengthens its flight: a 200 flight
				// hit by the 300 booster flies 500 in total.
				rocketPowerup.flyDistance += this.defaultDistance;
				return true;
			}
			return false;
		}
	}
}
