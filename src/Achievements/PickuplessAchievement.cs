/*
 * Completes when the player covers a stretch of at least completeValue distance without collecting
 * a fish. Each fish pickup measures the gap from the previous pickup and latches completed when
 * that gap is long enough. Game over also checks the final gap from the last pickup to finalScore.
 * The start point is reset at registration and at each game start from the running game's
 * distance.
 */
using Achievements.Descriptions;
using GameEvents;

namespace Achievements
{
    public class PickuplessAchievement : Achievement
    {
        /// <summary>
        /// Distance of the last pickup, or of the run's start.
        /// </summary>
        public float lastPickupDistance;
        public bool completed;

        public PickuplessAchievement(AchievementDescription description, AchievementManager manager) 
            : base(description, manager)
        {
        }

        public PickuplessAchievementDescription pickuplessAchievementDescription
        {
            get { return description as PickuplessAchievementDescription;}
        }

        public override void RegisterListeners(EventDispatcher gameEventDispatcher)
        {
            base.RegisterListeners(gameEventDispatcher);
            gameEventDispatcher.AddEventListener<CollectFishEvent>(OnCollectFish);
            gameEventDispatcher.AddEventListener<GameStartEvent>(OnGameStart);
            gameEventDispatcher.AddEventListener<GameOverEvent>(OnGameOver);

            Reset();
        }

        public override void RemoveListeners()
        {
            base.RemoveListeners();
            gameEventDispatcher.RemoveEventListener<GameStartEvent>(OnGameStart);
            gameEventDispatcher.RemoveEventListener<GameOverEvent>(OnGameOver);
            gameEventDispatcher.RemoveEventListener<CollectFishEvent>(OnCollectFish);
        }

        public void OnCollectFish(CollectFishEvent collectFishEvent)
        {
            if (!completed)
            {
                // Example: completeValue 500, last pickup at 200, fish at 750 gives a gap of 550,
                // so the achievement latches.
                if (collectFishEvent.distance - lastPickupDistance >= description.completeValue)
                {
                    completed = true;
                }

                // Once latched, later pickups no longer move this value.
                lastPickupDistance = collectFishEvent.distance;
            }
        }

        public void OnGameOver(GameOverEvent gameOverEvent)
        {
            // finalScore is compared as a distance: last pickup at 1000 and finalScore 1600 with
            // completeValue 500 completes.
            if (completed || gameOverEvent.finalScore - lastPickupDistance >= description.completeValue)
            {
                ReportComplete();
            }
        }

        public void OnGameStart(GameStartEvent gameStartEvent)
        {
            Reset();
        }

        void Reset()
        {
            completed = false;

            // Without a running game the start point is 0.
            if (MainGame.instance != null)
            {
                lastPickupDistance = MainGame.instance.distance;
            }
            else
            {
                lastPickupDistance = 0.0f;
            }
        }
    }
}
