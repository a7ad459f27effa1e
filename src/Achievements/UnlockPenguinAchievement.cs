/*
 * Tracks penguin unlocks by recounting after every unlock event rather than adding to
 * achievementValue. The count comes from PenguinDatabase for the local player, so progress follows
 * the player's current total.
 */
using Achievements.Descriptions;
using GameEvents;
using Utils;

namespace Achievements
{
    public class UnlockPenguinAchievement : Achievement
    {
        public UnlockPenguinAchievement(AchievementDescription description, AchievementManager manager) : base(description, manager)
        {
        }

        public UnlockPenguinAchievementDescription unlockPenguinAchievementDescription
        {
            get { return description as UnlockPenguinAchievementDescription; }
        }

        public override void RegisterListeners(EventDispatcher gameEventDispatcher)
        {
            base.RegisterListeners(gameEventDispatcher);
            gameEventDispatcher.AddEventListener<UnlockPenguinEvent>(OnUnlockPenguin);
        }

        public override void RemoveListeners()
        {
            base.RemoveListeners();
            gameEventDispatcher.RemoveEventListener<UnlockPenguinEvent>(OnUnlockPenguin);
        }

        public void OnUnlockPenguin(UnlockPenguinEvent gameEvent)
        {
            // The event's contents are not read; only the recount matters.
            TryReportProgress(PenguinDatabase.CountUnlockedLockedPenguins(MainController.instance.localPlayer));
        }
    }
}
