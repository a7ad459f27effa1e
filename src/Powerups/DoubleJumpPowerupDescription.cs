/*
 * Describes the double jump powerup, which is offered only in the shop for 800 and has duration 0.
 * It adds or finds a DoubleJumpPowerup component on a given object.
 */
using UnityEngine;

namespace Powerups
{
	public class DoubleJumpPowerupDescription : Powerups.PowerupDescription
	{
		public int percentLess;

		
		public DoubleJumpPowerupDescription(int id) : base(id)
		{
			duration = 0;
			
			name = "PowerupDoubleJumpName";
			
			iconName = "doublejump";
			
			availableInGame = false;
			
			SetPurchasableCost(800);
			
			shopBooster = new ShopBoosterComponent("Double jump!");
		}

		/// <summary>
		/// Adds a new component on each call; GetActivePowerupComponent finds an existing one.
		/// </summary>
		public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.AddComponent<DoubleJumpPowerup>();
		}

		public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.GetComponent<DoubleJumpPowerup>();
		}
	}
}
