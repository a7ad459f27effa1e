using System.Collections.Generic;
using Upgrades.Descriptions;

namespace Upgrades
{
	/// <summary>
	/// Finds the registered upgrade descriptions and makes the player's starting upgrades.
	/// </summary>
	public static class UpgradeDatabase
	{
		/// <summary>
		/// One upgrade at level 0 for each registered upgrade description.
		/// </summary>
		public static UpgradeGroup CreateDefaultUpgrades()
		{
			List<Upgrade> upgrades = new List<Upgrade>();
			foreach (UpgradeDescription upgradeDescription in DescriptionDatabase.FindDescriptions<UpgradeDescription>())
			{
				upgrades.Add(new Upgrade(upgradeDescription));
			}
			return new UpgradeGroup(upgrades.ToArray());
		}

		public static UpgradeDescription FindUpgradeDescription(int id)
		{
			return DescriptionDatabase.FindDescription<UpgradeDescription>(id);
		}
	}
}
