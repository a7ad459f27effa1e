/*
 * A remote service that holds no data: loading succeeds at once, every read returns 0, and reports
 * and resets do nothing.
 */
namespace Achievements
{
    public class NullRemoteAchievements : RemoteAchievements
    {
        public NullRemoteAchievements()
        {

        }

        public override void LoadAchievements(string userId)
        {
            // Completes within the call, setting ready and raising achievementsLoaded before
            // LoadAchievements returns.
            OnAchievementsLoaded(true);
        }

        public override float GetProgress(string achievementId)
        {
            return 0.0f;
        }

        public override void ReportProgress(Achievement achievement)
        {
        }

        public override void ResetAllAchievements()
        {
        }

        public override bool SupportsGetProgress()
        {
            return true;
        }
    }
}
