/*
 * Tracks one upgrade reaching its full level. On each upgrade purchase it compares the bought
 * upgrade's description id with the id named by this achievement's description. On a match it
 * reports the upgrade's own progress value; purchases of other upgrades are ignored.
 */
using Achievements.Descriptions;
using GameEvents;

namespace Achievements
{
    public class FullyUpgradeAchievement : Achievement
    {
        public FullyUpgradeAchievement(AchievementDescription description, AchievementManager manager) : base(description, manager)
        {
        }

        public FullyUpgradeAchievementDescription fullyUpgradeAchievementDescription
        {
            get { return description as FullyUpgradeAchievementDescription; }
        }

        public override void RegisterListeners(EventDispatcher gameEventDispatcher)
        {
            base.RegisterListeners(gameEventDispatcher);
            gameEventDispatcher.AddEventListener<UpgradePurchaseEvent>(OnUpgradePurchase);
        }

        public override void RemoveListeners()
        {
            base.RemoveListeners();
            gameEventDispatcher.RemoveEventListener<UpgradePurchaseEvent>(OnUpgradePurchase);
        }

        public void OnUpgradePurchase(UpgradePurchaseEvent upgradePurchaseEvent)
        {
            Upgrades.Upgrade upgrade = upgradePurchaseEvent.upgrade;

            if (upgrade.upgradeDescription.id == fullyUpgradeAchievementDescription.upgradeDescriptionId)
            {
                // Progress comes straight from the upgrade rather than from achievementValue, so
                // it is absolute, not accumulated.
                TryReportProgress(upgrade.GetUpgradeProgress());
            }
        }
    }
}
