/*
 * Shop booster that makes icicles less likely to spawn. Its zero duration makes IsPermanent true,
 * and it is not drawn in game.
 */
using UnityEngine;

namespace Powerups
{
	public class LessIciclePowerupDescription : PowerupDescription
	{
		public int percentLess;

		public LessIciclePowerupDescription(int id) : base(id)
		{
			this.duration = 0f;
			this.name = "PowerupLessIciclesName";
			this.iconName = "icicles";
			this.availableInGame = false;
			this.SetPurchasableCost(600);
			this.percentLess = 50;
			// The percentage is baked into the text here, so changing percentLess later leaves the
			// shown text at 50.
			this.shopBooster = new ShopBoosterComponent("icicles are " + this.percentLess + "% less likely to spawn");
		}

		public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.AddComponent<LessIciclePowerup>();
		}

		public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.GetComponent<LessIciclePowerup>();
		}
	}
}
