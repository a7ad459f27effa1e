/*
 * Counts screen-splatter events during a run and, at game over, reports achievementValue plus that
 * count. The counter is cleared at registration and at each game start, so only the current run's
 * splatters are added. For example, a value of 7 plus 3 splatters this run reports 10.
 */
using Achievements.Descriptions;
using GameEvents;

namespace Achievements
{
    public class CollideInkOctopusAchievement : Achievement
    {
        /// <summary>
        /// Splatters since the last game start or registration.
        /// </summary>
        public int accumulatedAmount;

        public CollideInkOctopusAchievement(AchievementDescription description, AchievementManager manager) 
            : base(description, manager)
        {
        }

        public CollideInkOctopusAchievementDescription collideInkOctopusAchievementDescription
        {
            get { return description as CollideInkOctopusAchievementDescription; }
        }

        public override void RegisterListeners(EventDispatcher gameEventDispatcher)
        {
            base.RegisterListeners(gameEventDispatcher);

            gameEventDispatcher.AddEventListener<GameStartEvent>(OnGameStart);            
            gameEventDispatcher.AddEventListener<ScreenSplatterEvent>(OnPlayerCollision);
            gameEventDispatcher.AddEventListener<GameOverEvent>(OnGameOver);
            // Cleared after subscribing, so a registration part-way through a run counts from
            // zero.
            accumulatedAmount = 0;
        }

        public override void RemoveListeners()
        {
            base.RemoveListeners();

            gameEventDispatcher.RemoveEventListener<GameStartEvent>(OnGameStart);
            gameEventDispatcher.RemoveEventListener<ScreenSplatterEvent>(OnPlayerCollision);
            gameEventDispatcher.RemoveEventListener<GameOverEvent>(OnGameOver);
        }

        public void OnGameStart(GameStartEvent gameStartEvent)
        {
            accumulatedAmount = 0;
        }

        public void OnPlayerCollision(ScreenSplatterEvent screenSplatterEvent)
        {
            // Each ScreenSplatterEvent counts as one collision; the event's contents are not read.
            accumulatedAmount++;
        }

        public void OnGameOver(GameOverEvent gameOverEvent)
        {
            TryReportProgress(achievementValue + accumulatedAmount);
        }

    }
}
