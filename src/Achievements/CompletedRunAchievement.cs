/*
 * Counts finished runs. On every game over it reports achievementValue plus one, so progress grows
 * by one per run; for example, 4 becomes 5. GameOverEvent is the only event it adds.
 */
using Achievements.Descriptions;
using GameEvents;

namespace Achievements
{
    public class CompletedRunAchievement : Achievement
    {
        public CompletedRunAchievement(AchievementDescription description, AchievementManager manager) : base(description, manager)
        {
        }

        public CompletedRunAchievementDescription completedRunAchievementDescription
        {
            get { return description as CompletedRunAchievementDescription; }
        }

        public override void RegisterListeners(EventDispatcher gameEventDispatcher)
        {
            base.RegisterListeners(gameEventDispatcher);
            gameEventDispatcher.AddEventListener<GameOverEvent>(OnGameOver);
        }

        public override void RemoveListeners()
        {
            base.RemoveListeners();
            gameEventDispatcher.RemoveEventListener<GameOverEvent>(OnGameOver);
        }

        public void OnGameOver(GameOverEvent gameOverEvent)
        {
            // The event's data is not used; every game over adds exactly one.
            TryReportProgress(achievementValue + 1.0f);
        }
    }
}
