/*
 * Completes as soon as an OvertakeFriendScoreEvent arrives, with no count or threshold, and the
 * event's contents are not read. It adds that one listener on top of the base ones and removes it
 * in RemoveListeners.
 */
using Achievements.Descriptions;
using GameEvents;

namespace Achievements
{
    public class OvertakeFriendScoreAchievement : Achievement
    {
        public OvertakeFriendScoreAchievement(AchievementDescription description, AchievementManager manager) 
            : base(description, manager)
        {
        }

        public override void RegisterListeners(EventDispatcher gameEventDispatcher)
        {
            base.RegisterListeners(gameEventDispatcher);
            gameEventDispatcher.AddEventListener<OvertakeFriendScoreEvent>(OnOvertakeFriendScore);
        }

        public override void RemoveListeners()
        {
            base.RemoveListeners();
            gameEventDispatcher.RemoveEventListener<OvertakeFriendScoreEvent>(OnOvertakeFriendScore);
        }

        public void OnOvertakeFriendScore(OvertakeFriendScoreEvent overtakeFriendScoreEvent)
        {
            ReportComplete();
        }
    }
}
