/*
 * Base type for every powerup description: it holds the shared settings and turns a description
 * into a running ActivePowerup on the player. Subclasses set their fields in their constructors
 * and supply the Add and Get component methods. CreateActivePowerup uses them to reuse or add the
 * component, hands it this description and the player, then calls Restart. Shop availability and
 * permanence are derived from shopBooster and duration rather than stored.
 */
using Upgrades.Descriptions;
using UnityEngine;

namespace Powerups
{
	public abstract class PowerupDescription : Description
	{
		public int level;

		public float duration;

		public string iconName;

		public string descriptionText;

		public bool availableInGame;

		public ShopBoosterComponent shopBooster;

		public UpgradeDescription _linkedUpgradeDescription;

		public int linkedUpgradeDescriptionId;

		public PowerupDescription(int id)
		{
			this.id = id;
			this.limitCount = 99;
		}

		public override string GetIconName()
		{
			return this.iconName;
		}

		public UpgradeDescription linkedUpgradeDescription
		{
			get
			{
				// Resolved lazily on first read, and an id of 0 or less means there is no link. A
				// failed lookup is retried on the next read, because the cache stays null.
				if (this.linkedUpgradeDescriptionId > 0 && this._linkedUpgradeDescription == null)
				{
					this._linkedUpgradeDescription = DescriptionDatabase.FindDescription<UpgradeDescription>(this.linkedUpgradeDescriptionId);
				}
				return this._linkedUpgradeDescription;
			}
		}

		public GameObject CreateIconGameObject()
		{
			return GameObjectDatabase.instance.InstantiateGameObject(this.iconName);
		}

		public ActivePowerup CreateActivePowerup(MonsterController playerController)
		{
			// Reusing an existing component means a second pickup of the same powerup restarts it
			// instead of stacking another.
			ActivePowerup activePowerupComponent = this.GetActivePowerupComponent(playerController.gameObject);
			if (activePowerupComponent == null)
			{
				activePowerupComponent = this.AddActivePowerupComponent(playerController.gameObject);
			}
			if (activePowerupComponent != null)
			{
				// These fields are set before Restart because Restart implementations read
				// playerController and the description.
				activePowerupComponent.enabled = true;
				activePowerupComponent.powerupDescription = this;
				activePowerupComponent.playerController = playerController;
				activePowerupComponent.Restart();
			}
			return activePowerupComponent;
		}

		public abstract ActivePowerup AddActivePowerupComponent(GameObject gameObject);

		public abstract ActivePowerup GetActivePowerupComponent(GameObject gameObject);

		public virtual bool TryToApplyPowerup(MonsterController playerController)
		{
			// The default declines; an override returns true when it has applied the effect
			// itself.
			return false;
		}

		public virtual bool IsPermanent()
		{
			// Zero duration marks a permanent powerup: for example, RemoveInk (0) is permanent and
			// Giant (6) is not.
			return this.duration == 0f;
		}

		public bool IsShopBooster()
		{
			return this.shopBooster != null;
		}

		public bool availableInShop
		{
			get
			{
				return this.IsShopBooster();
			}
		}
	}
}
