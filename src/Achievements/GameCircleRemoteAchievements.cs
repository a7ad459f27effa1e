/*
 * Remote achievements through AGSAchievementsClient. A load subscribes to the client's static
 * success and failure events and requests achievements. On either outcome both handlers are
 * unsubscribed before the base loaded event is raised. Reports send the local percent straight to
 * the client, and reads look the id up in the cached list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Achievements
{
    public class GameCircleRemoteAchievements : RemoteAchievements
    {
        /// <summary>
        /// Null until the first successful request.
        /// </summary>
        List<AGSAchievement> achievements;

        public GameCircleRemoteAchievements()
        {

        }

        public override void LoadAchievements(string userId)
        {
            this.userId = userId;
            // These are static events, and the handlers are removed in OnAGSAchievementsLoaded, so
            // repeated loads don't stack subscriptions.
            AGSAchievementsClient.RequestAchievementsSucceededEvent += OnRequestAchievementSucceededEvent;
            AGSAchievementsClient.RequestAchievementsFailedEvent += OnRequestAchievementFailedEvent;
            AGSAchievementsClient.RequestAchievements();
        }

        void OnRequestAchievementSucceededEvent(List<AGSAchievement> achievements)
        {
            this.achievements = achievements;
            OnAGSAchievementsLoaded(true);
        }

        void OnRequestAchievementFailedEvent(string message)
        {
            OnAGSAchievementsLoaded(false);
        }

        void OnAGSAchievementsLoaded(bool success)
        {
            // Both handlers are removed on either outcome, so the next LoadAchievements starts
            // with one subscription to each event.
            AGSAchievementsClient.RequestAchievementsSucceededEvent -= OnRequestAchievementSucceededEvent;
            AGSAchievementsClient.RequestAchievementsFailedEvent -= OnRequestAchievementFailedEvent;
            OnAchievementsLoaded(success);
        }

        public override void ReportProgress(Achievement achievement)
        {
            if (ready)
            {
                // The achievement gets no callback after this update.
                AGSAchievementsClient.UpdateAchievementProgress(achievement.id, achievement.percentCompleted);
            }
        }

        public override void ResetAllAchievements()
        {
        }

        public override bool SupportsGetProgress()
        {
            return true;
        }

        AGSAchievement FindAGSAchievement(string achievementId)
        {
            if (achievements != null)
            {
                foreach (AGSAchievement achievement in achievements)
                {
                    if (achievement.id == achievementId)
                    {
                        return achievement;
                    }
                }
            }

            return null;
        }

        public override float GetProgress(string achievementId)
        {
            // Reads the cached list even before ready is set; with no list it returns 0.
            AGSAchievement achievement = FindAGSAchievement(achievementId);
            
            if (achievement != null)
            {
                return achievement.progress;
            }

            return 0.0f;
        }
    }
}
