/*
 * Completes when a single run ends with finalScore at or above completeValue; scores do not add up
 * across runs. For example, with completeValue 10000 a run scoring 10000 completes it and one
 * scoring 9999 does not.
 */
using Achievements.Descriptions;
using GameEvents;

namespace Achievements
{
    public class ScoreAchievement : Achievement
    {
        public ScoreAchievement(AchievementDescription description, AchievementManager manager) : base(description, manager)
        {
        }

        public ScoreAchievementDescription scoreAchievementDescription
        {
            get { return description as ScoreAchievementDescription; }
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
            if (gameOverEvent.finalScore >= description.completeValue)
            {
                ReportComplete();
            }
        }
    }
}
