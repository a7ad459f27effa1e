/*
 * Accumulates penguins saved across runs. At each game over it reports achievementValue plus the
 * run's penguinsSaved; for example, 12 stored plus 5 saved reports 17.
 */
using Achievements.Descriptions;
using GameEvents;

namespace Achievements
{
    public class PenguinsSavedAchievement : Achievement
    {
        public PenguinsSavedAchievement(AchievementDescription description, AchievementManager manager) : base(description, manager)
        {
        }

        public PenguinsSavedAchievementDescription penguinsSavedAchievementDescription
        {
            get { return description as PenguinsSavedAchievementDescription; }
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
            TryReportProgress(achievementValue + gameOverEvent.penguinsSaved);
        }
    }
}
