/*
 * Keeps the local list of achievements, saves and loads their progress, and reconciles it with any
 * number of remote achievement services. Achievements come from the description database, through
 * CreateDefaultAchievements, or from ReadSaveData, and are then hooked to game events by
 * RegisterAchievementListeners. Remote services join through AddRemoteAchievements. When the first
 * service added finishes loading, its progress is merged with local progress and its user id is
 * stored; any later service only receives local progress that is ahead of what it reports.
 * Achievements call back into OnAchievementCompleted, which raises the event the notification UI
 * listens to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Achievements.Descriptions;
using UnityEngine;
using Utils;

namespace Achievements
{
    public class AchievementManager : Savable
    {
        public List<Achievement> achievements = new List<Achievement>();
        /// <summary>
        /// Id of the user whose remote progress was last merged; empty means none yet. It is
        /// written to and read from save data, so it carries over between sessions.
        /// </summary>
        string userId = string.Empty;
        /// <summary>
        /// Order matters: index 0 is the primary service whose progress is merged into local state.
        /// </summary>
        List<RemoteAchievements> remoteAchievementss = new List<RemoteAchievements>();

        public event Action<AchievementDescription> achievementCompleted;

        static public AchievementManager CreateDefaultAchievementManager()
        {
            AchievementManager newAchievementManager = new AchievementManager();
            newAchievementManager.CreateDefaultAchievements();
            return newAchievementManager;
        }

        public void CreateDefaultAchievements()
        {
            List<AchievementDescription> achievementDescriptions = DescriptionDatabase.FindDescriptions<AchievementDescription>();
            // The list is rebuilt from scratch, so any progress already held is dropped;
            // descriptions whose requirements fail get no achievement at all.
            achievements.Clear();

            foreach (AchievementDescription achievementDescription in achievementDescriptions)
            {
                if (achievementDescription.AreRequirementsSatisfied())
                {
                    achievements.Add(achievementDescription.CreateAchievement(this));
                }
            }
        }

        public void RegisterAchievementListeners(GameEvents.EventDispatcher gameEventDispatcher)
        {
            foreach (Achievement achievement in achievements)
            {
                // Completed achievements are skipped, so they no longer react to game events.
                if (!achievement.IsCompleted())
                {
                    achievement.RegisterListeners(gameEventDispatcher);
                }
            }
        }

        public void ReportProgress(Achievement achievement)
        {
            foreach (RemoteAchievements remoteAchievements in remoteAchievementss)
            {
                ReportProgress(achievement, remoteAchievements);
            }
        }

        public void ReportProgress(Achievement achievement, RemoteAchievements remoteAchievements)
        {
            // A service that has not loaded yet gets no call; the achievement is told the report
            // failed instead.
            if (remoteAchievements.ready)
            {
                remoteAchievements.ReportProgress(achievement);
            }
            else
            {
                achievement.OnReportProgressCompleted(false);
            }
        }

        public void ResetAllAchievements()
        {
            // Local progress is reset by rebuilding from descriptions before each remote service
            // is asked to reset.
            CreateDefaultAchievements();

            foreach (RemoteAchievements remoteAchievements in remoteAchievementss)
            {
                remoteAchievements.ResetAllAchievements();
            }
        }

        public void AddRemoteAchievements(RemoteAchievements newRemoteAchievements)
        {
            // Adding the same instance twice is ignored, so its loaded handler is subscribed only
            // once.
            if (remoteAchievementss.Contains(newRemoteAchievements))
            {
                return;
            }

            remoteAchievementss.Add(newRemoteAchievements);
            newRemoteAchievements.achievementsLoaded += OnRemoteAchievementsLoaded;

            // A service that already loaded will not raise its event for that load, so the handler
            // is invoked directly.
            if (newRemoteAchievements.ready)
            {
                OnRemoteAchievementsLoaded(true, newRemoteAchievements);
            }
        }

        bool IsPrimaryRemoteAchievements(RemoteAchievements remoteAchievements)
        {
            // True only for the first service added.
            return remoteAchievementss.IndexOf(remoteAchievements) == 0;
        }

        void MergeRemoteAchievements(RemoteAchievements remoteAchievements)
        {
            // Merge the local achievements with the remote achievements,
            // select the higher value of the completion of each achievement.
            // If the platform doesn't support it, then just do the opposite,
            // and report the local achievements that have any progress.
            if (remoteAchievements.SupportsGetProgress())
            {
                // For the same user, or when no user is known yet, each achievement keeps the
                // larger of local and remote progress (local 40 and remote 100 becomes 100). Local
                // progress still ahead of the remote is then pushed up.
                if (userId.Length == 0 || userId == remoteAchievements.userId)
                {
                    foreach (Achievement achievement in achievements)
                    {
                        float progress = remoteAchievements.GetProgress(achievement.id);

                        if (progress > achievement.percentCompleted)
                        {
                            achievement.percentCompleted = progress;
                        }
                    }
                    ReportUnreportedProgress(remoteAchievements);
                }
                else
                {
                    // Take the other user achievements as the current, regardless of the progress.
                    foreach (Achievement achievement in achievements)
                    {
                        // Progress is overwritten even when it is lower, and listeners are reset
                        // so the achievements follow the new user's state.
                        achievement.percentCompleted = remoteAchievements.GetProgress(achievement.id);
                        achievement.ResetListeners();
                    }
                }
            }
            else
            {
                // Without readable remote progress, any local progress above zero is pushed when
                // no user was known or the user changed.
                if (userId.Length == 0 || userId != remoteAchievements.userId)
                {
                    foreach (Achievement achievement in achievements)
                    {
                        if (achievement.percentCompleted > 0.0f)
                        {
                            ReportProgress(achievement, remoteAchievements);
                        }
                    }
                }
            }

            // Stored in every branch, so the next merge compares against this service's user.
            userId = remoteAchievements.userId;
        }

        void OnRemoteAchievementsLoaded(bool success, RemoteAchievements remoteAchievements)
        {
            if (success)
            {
                // Failed loads are ignored.
                if (IsPrimaryRemoteAchievements(remoteAchievements))
                {
                    MergeRemoteAchievements(remoteAchievements);
                }
                else
                {
                    ReportUnreportedProgress(remoteAchievements);
                }
            }
        }

        void ReportUnreportedProgress(RemoteAchievements remoteAchievements)
        {
            foreach (Achievement achievement in achievements)
            {
                if (IsAchievementUnreported(achievement, remoteAchievements))
                {
                    ReportProgress(achievement, remoteAchievements);
                }
            }
        }

        bool IsAchievementUnreported(Achievement achievement, RemoteAchievements remoteAchievements)
        {
            if (remoteAchievements.SupportsGetProgress())
            {
                float remoteProgress = remoteAchievements.GetProgress(achievement.id);

                // Counts as unreported only when local progress is clearly higher. Approximately
                // equal values count as reported, and lower local values are never sent.
                return !Mathf.Approximately(achievement.percentCompleted, remoteProgress) && 
                    achievement.percentCompleted > remoteProgress;
            }
            else
            {
                // Services without readable progress are never treated as behind here.
                return false;
            }
        }

        public void GetPoints(out int currentPoints, out int maxPoints)
        {
            currentPoints = 0;
            maxPoints = 0;

            foreach (Achievement achievement in achievements)
            {
                if (achievement.IsCompleted())
                {
                    currentPoints += achievement.description.points;
                }

                // Every achievement counts toward the maximum; only completed ones add to the
                // current total.
                maxPoints += achievement.description.points;
            }
        }

        public void WriteSaveData(BinaryWriter writer)
        {
            // Layout: user id, achievement count, then each achievement's description followed by
            // its own data; ReadSaveData reads in exactly this order.
            writer.Write(userId);

            writer.Write(achievements.Count);

            foreach (Achievement achievement in achievements)
            {
                BinarySaveUtils.WriteDescription(achievement.description, writer);
                achievement.WriteSaveData(writer);
            }
        }

        public void ReadSaveData(BinaryReader reader)
        {
            // Achievements are appended without clearing the list, so reading expects it to start
            // empty.
            userId = reader.ReadString();

            int achievementCount = reader.ReadInt32();

            for (int i = 0; i < achievementCount; ++i)
            {
                AchievementDescription description = BinarySaveUtils.ReadDescription(reader) as AchievementDescription;
                Achievement achievement = description.CreateAchievement(this);

                achievement.ReadSaveData(reader);

                achievements.Add(achievement);
            }
        }

        public void OnAchievementCompleted(Achievement achievement)
        {
            // Send the achievement's description instead of the achievement itself because
            // this way the description can be kept in the AchievementNotification component
            // instead having it be a deep clone of the achievement.
            if (achievementCompleted != null)
            {
                achievementCompleted(achievement.description);
            }
        }
    }
}
