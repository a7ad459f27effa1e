using Upgrades.Descriptions;

namespace Upgrades
{
	/// <summary>
	/// The player's level in one upgrade; level is an index into the description's levels.
	/// </summary>
	public class Upgrade
	{
		public UpgradeDescription upgradeDescription;
		public int level;

		public Upgrade(UpgradeDescription upgradeDescription)
		{
			this.upgradeDescription = upgradeDescription;
		}

		/// <summary>
		/// The level to buy next, or null when fully upgraded.
		/// </summary>
		public UpgradeLevelDescription GetNextUpgradeLevelDescription()
		{
			if (this.level + 1 < this.upgradeDescription.levels.Count)
			{
				return this.upgradeDescription.levels[this.level + 1];
			}
			return null;
		}

		public bool IsFullyUpgraded()
		{
			return this.GetNextUpgradeLevelDescription() == null;
		}

		public bool CanPurchaseNextUpgrade()
		{
			UpgradeLevelDescription next = this.GetNextUpgradeLevelDescription();
			return next != null && MainController.instance.localPlayer.CanAffordCoins(next.cost);
		}

		/// <summary>
		/// Pays the next level's cost and moves to it; check CanPurchaseNextUpgrade first.
		/// </summary>
		public void PurchaseNextUpgrade()
		{
			MainController.instance.localPlayer.coins -= this.GetNextUpgradeLevelDescription().cost;
			this.level++;
		}

		/// <summary>
		/// The levels bought so far; a fully upgraded upgrade gives its number of levels past 0.
		/// </summary>
		public float GetUpgradeProgress()
		{
			return this.level;
		}

		/// <summary>
		/// The component of that kind from the current level, else from the nearest level below.
		/// </summary>
		public T GetLatestAppearingUpgradeComponent<T>() where T : UpgradeComponent
		{
			for (int i = this.level; i >= 0; i--)
			{
				T component = this.upgradeDescription.levels[i].GetUpgradeComponent<T>();
				if (component != null)
				{
					return component;
				}
			}
			return null;
		}

		/// <summary>
		/// The latest duration the levels set, or 0 when none does.
		/// </summary>
		public float GetLatestDuration()
		{
			DurationUpgradeComponent component = this.GetLatestAppearingUpgradeComponent<DurationUpgradeComponent>();
			return component != null ? component.duration : 0;
		}
	}
}
