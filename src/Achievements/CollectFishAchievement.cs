/*
 * Tracks fish collected across runs. The only listener it adds on top of the base ones is for game
 * over. At each game over it passes achievementValue plus the run's coinsCollected to
 * TryReportProgress.
 */
using Achievements.Descriptions;
using GameEvents;

namespace Achievements
{
    public class CollectFishAchievement : Achievement
    {
        public CollectFishAchievement(AchievementDescription description, AchievementManager manager) : base(description, manager)
        {
        }

        public CollectFishAchievementDescription collectFishAchievementDescription
        {
            get { return description as CollectFishAchievementDescription; }
        }

        public override void RegisterListeners(EventDispatcher gameEventDispatcher)
        {
            base.RegisterListeners(gameEventDispatcher);
            gameEventDispatcher.AddEventListener<GameOverEvent>(OnGameOver);
        }

        public override void RemoveListeners()
        {
            base.RemoveListeners();
            // Removal takes no dispatcher argument and uses the inherited gameEventDispatcher
            // field.
            gameEventDispatcher.RemoveEventListener<GameOverEvent>(OnGameOver);
        }

        public void OnGameOver(GameOverEvent gameOverEvent)
        {
            // Adds this run's coinsCollected to achievementValue; for example, 120 stored plus 30
            // this run reports 150.
            TryReportProgress(achievementValue + gameOverEvent.coinsCollected);
        }
    }
}
