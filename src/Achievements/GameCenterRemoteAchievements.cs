/*
 * Remote achievements through Unity's Social API, with GameCenterPlatform used for resets.
 * LoadAchievements marks the service not ready, asks Social for the player's achievements and
 * stores the returned array. The base class then sets ready on success. Progress is read from that
 * array, and reports go straight to Social with the achievement's own completion callback.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

namespace Achievements
{
    public class GameCenterRemoteAchievements : RemoteAchievements
    {
        IAchievement[] achievements;

        public GameCenterRemoteAchievements()
        {

        }

        public override void LoadAchievements(string userId)
        {
            // Cleared first, so reports and reads wait for the fresh list.
            ready = false;
            this.userId = userId;
            UnityEngine.Social.LoadAchievements(LoadAchievementsCallback);
        }

        void LoadAchievementsCallback(IAchievement[] list)
        {
            achievements = list;
            // A null list counts as failure, and ready stays false.
            OnAchievementsLoaded(list != null);
        }

        public override void ReportProgress(Achievement achievement)
        {
            if (ready)
            {
                // The achievement's OnReportProgressCompleted is passed as Social's bool callback.
                UnityEngine.Social.ReportProgress(achievement.id, achievement.percentCompleted, achievement.OnReportProgressCompleted);
            }
        }

        IAchievement FindGameCenterAchievement(string achievementId)
        {
            foreach (IAchievement achievement in achievements)
            {
                if (achievement.id == achievementId)
                {
                    return achievement;
                }
            }

            return null;
        }

        public override void ResetAllAchievements()
        {
            GameCenterPlatform.ResetAllAchievements(ResetAllAchievementsCallback);
        }

        void ResetAllAchievementsCallback(bool success)
        {
        }

        public override float GetProgress(string achievementId)
        {
            if (ready)
            {
                IAchievement achievement = FindGameCenterAchievement(achievementId);

                if (achievement != null)
                {
                    // IAchievement stores percentCompleted as a double, narrowed here to float.
                    return (float)achievement.percentCompleted;
                }
            }

            // Not ready and not found both read as 0.
            return 0.0f;
        }

        public override bool SupportsGetProgress()
        {
            return true;
        }
    }
}
