/*
 * Describes the fish doubler, which has no in-game component: both component methods return null,
 * it is not available in game, and its limit count is 1.
 */
using UnityEngine;
using Upgrades;

namespace Powerups
{
	public class FishDoublerPowerupDescription : Powerups.PowerupDescription
	{
		public FishDoublerPowerupDescription(int id) : base(id)
		{
			duration = 0;
			name = "FishDoublerName";
			descriptionText = "FishDoublerDescription";
			iconName = "coindoublericon";
			availableInGame = false;
			
			limitCount = 1;
		}

		public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
		{
			return null;
		}

		public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
		{
			return null;
		}
	}
}
