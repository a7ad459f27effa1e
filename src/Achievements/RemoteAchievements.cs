/*
 * Base for remote achievement services. Subclasses fetch state in LoadAchievements and then call
 * OnAchievementsLoaded. That call sets ready on success and raises achievementsLoaded with the
 * result and the service.
 */
using System;

namespace Achievements
{
    public abstract class RemoteAchievements
    {
        public bool ready;
        public string userId = string.Empty;

        public event Action<bool, RemoteAchievements> achievementsLoaded;

        protected void OnAchievementsLoaded(bool success)
        {
            if (success)
            {
                // A failed load leaves ready as it was, so a service that loaded before stays
                // ready.
                ready = true;
            }

            if (achievementsLoaded != null)
            {
                achievementsLoaded(success, this);
            }
        }

        public abstract bool SupportsGetProgress();
        public abstract float GetProgress(string achievementId);
        public abstract void LoadAchievements(string userId);
        public abstract void ReportProgress(Achievement achievement);
        public abstract void ResetAllAchievements();
    }
}
