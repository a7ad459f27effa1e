/*
 * Describes the extra life bought during a run. It is never drawn as an in-game pickup, its zero
 * duration makes it count as permanent, and ExtraLifePowerup is its component.
 */
using System;
using UnityEngine;

namespace Powerups
{
	public class IngameExtraLifePowerupDescription : PowerupDescription
	{
		public int maxCost = 32000;

		public IngameExtraLifePowerupDescription(int id) : base(id)
		{
			this.duration = 0f;
			this.name = "PowerupExtraLifeName";
			this.iconName = "extralife";
			this.availableInGame = false;
			this.SetPurchasableCost(2000);
		}

		public override ActivePowerup AddActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.AddComponent<ExtraLifePowerup>();
		}

		public override ActivePowerup GetActivePowerupComponent(GameObject gameObject)
		{
			return gameObject.GetComponent<ExtraLifePowerup>();
		}

		public int GetCost(int extraLifeUsed)
		{
			// Doubles the cost for each extra life already used and caps it at maxCost. With a
			// cost of 2000, uses 0, 3 and 4 give 2000, 16000 and 32000; use 5 would give 64000 but
			// returns 32000.
			return (int)Math.Min((double)this.cost * Math.Pow(2.0, (double)extraLifeUsed), (double)this.maxCost);
		}
	}
}
