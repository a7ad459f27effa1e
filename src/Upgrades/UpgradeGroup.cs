/*
 * Holds the player's upgrades and saves each one's level under its description id. WriteSaveData
 * writes the count, then an id and level per upgrade. ReadSaveData reads the same layout and finds
 * each upgrade again by id, so the group must already hold every known upgrade before it loads.
 */
using System.IO;
using Upgrades.Descriptions;

namespace Upgrades
{
	/// <summary>
	/// The player's upgrades, saved as id and level pairs.
	/// </summary>
	public class UpgradeGroup : Savable
	{
		public Upgrade[] upgrades;

		public UpgradeGroup(Upgrade[] upgrades)
		{
			this.upgrades = upgrades;
		}

		public Upgrade GetUpgrade(UpgradeDescription upgradeDescription)
		{
			foreach (Upgrade upgrade in this.upgrades)
			{
				if (upgrade.upgradeDescription == upgradeDescription)
				{
					return upgrade;
				}
			}
			return null;
		}

		public Upgrade GetUpgrade(int upgradeDescriptionId)
		{
			foreach (Upgrade upgrade in this.upgrades)
			{
				if (upgrade.upgradeDescription.id == upgradeDescriptionId)
				{
					return upgrade;
				}
			}
			return null;
		}

		public int GetAffordableUpgradeCount()
		{
			int count = 0;
			foreach (Upgrade upgrade in this.upgrades)
			{
				if (upgrade.CanPurchaseNextUpgrade())
				{
					count++;
				}
			}
			return count;
		}

		public void WriteSaveData(BinaryWriter writer)
		{
			writer.Write(this.upgrades.Length);
			foreach (Upgrade upgrade in this.upgrades)
			{
				writer.Write(upgrade.upgradeDescription.id);
				writer.Write(upgrade.level);
			}
		}

		/// <summary>
		/// Sets the level of each saved upgrade still known; the others keep theirs.
		/// </summary>
		public void ReadSaveData(BinaryReader reader)
		{
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				Upgrade upgrade = this.GetUpgrade(reader.ReadInt32());
				// The level is read even when the id is unknown, so that the next pair stays
				// aligned.
				int level = reader.ReadInt32();
				if (upgrade != null)
				{
					// A saved level past the last one becomes the last index; for example 5 with
					// three levels (0 to 2) becomes 2.
					upgrade.level = System.Math.Min(level, upgrade.upgradeDescription.levels.Count - 1);
				}
			}
		}
	}
}
