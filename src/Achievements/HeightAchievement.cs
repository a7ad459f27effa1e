/*
 * Adds a GameOverEvent handler alongside the base listeners and removes it in RemoveListeners. The
 * handler has no body, so game overs leave this achievement's progress unchanged.
 */
using Achievements.Descriptions;
using GameEvents;

namespace Achievements
{
    public class HeightAchievement : Achievement
    {
        public HeightAchievement(AchievementDescription description, AchievementManager manager) : base(description, manager)
        {
        }

        public HeightAchievementDescription heightAchievementDescription
        {
            // The as-cast yields null when the description is of another type.
            get { return description as HeightAchievementDescription; }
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

        }
    }
}
