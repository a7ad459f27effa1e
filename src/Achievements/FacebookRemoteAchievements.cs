/*
 * Remote achievements backed by the Facebook Graph API. A load fetches the user's earned
 * achievements once and keeps their URLs; later loads reuse them. Progress is all or nothing: an
 * id matching a loaded URL reads as 100, any other id as 0. Only completed achievements are
 * posted, and the post's outcome goes back to the achievement through OnReportProgressCompleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Achievements
{
    public class FacebookRemoteAchievements : RemoteAchievements
    {
        /// <summary>
        /// URLs of earned achievements from the successful load; ids are matched against their
        /// endings.
        /// </summary>
        List<string> completedAchievementUrls = new List<string>();

        public FacebookRemoteAchievements()
        {
        }

        public override void LoadAchievements(string userId)
        {
            // Once loaded, the cached list is reused and the userId argument is ignored.
            if (ready)
            {
                OnAchievementsLoaded(true);
            }
            else
            {
                this.userId = userId;

                // A single request with limit=30 is made, and only the entries it returns are
                // read.
                Facebook.instance.graphRequest("me/achievements?limit=30&fields=data", (string error, object obj) =>
                {
                    // Both a non-empty error and an OAuth error payload count as failure, and
                    // listeners get false.
                    if(string.IsNullOrEmpty(error) && !FacebookAccess.IsOAuthException(error, obj))
                    {
                        FacebookAchievementsJSONRootNode facebookAchievementsRootNode = new FacebookAchievementsJSONRootNode();

                        facebookAchievementsRootNode.Initialize(obj);

                        if(facebookAchievementsRootNode.data != null)
                        {
                            foreach(FacebookAchievementsJSONDataListNode facebookAchievementJSONDataListNode in facebookAchievementsRootNode.data)
                            {
                                // Entries missing any level of nesting, or having an empty URL,
                                // are skipped without failing the load.
                                if(facebookAchievementJSONDataListNode != null && 
                                    facebookAchievementJSONDataListNode.data != null &&
                                    facebookAchievementJSONDataListNode.data.achievement != null && 
                                    !string.IsNullOrEmpty(facebookAchievementJSONDataListNode.data.achievement.url))
                                {
                                    completedAchievementUrls.Add(facebookAchievementJSONDataListNode.data.achievement.url);
                                }
                            }
                        }

                        OnAchievementsLoaded(true);
                    }
                    else
                    {
                        OnAchievementsLoaded(false);
                    }
                });
            }
        }

        public override void ReportProgress(Achievement achievement)
        {
            // Incomplete achievements, and calls made before loading, send nothing and get no
            // completion callback.
            if (ready && achievement.IsCompleted())
            {
                // The posted URL is the game's Open Graph base URL plus "achievement" plus the id.
                Facebook.instance.post("me/achievements?achievement=" + MainController.instance.facebookOpenGraphObjectURL + "achievement" + achievement.id, (string error, object obj) => 
                {
                    if(string.IsNullOrEmpty(error) && !FacebookAccess.IsOAuthException(error, obj)) 
                    {
                        achievement.OnReportProgressCompleted(true);
                    }
                    else
                    {
                        achievement.OnReportProgressCompleted(false);
                    }
                });
            }
        }

        bool IsAchievementCompleted(string achievementId)
        {
            foreach (string url in completedAchievementUrls)
            {
                // The url ends with the id, so an id of "1" does not match "achievement12".
                if (url.EndsWith("achievement" + achievementId))
                {
                    return true;
                }
            }

            return false;
        }

        public override float GetProgress(string achievementId)
        {
            if (ready)
            {
                // 100 matches the percent scale that the other services and the merge use.
                return IsAchievementCompleted(achievementId) ? 100.0f : 0.0f;
            }
            else
            {
                return 0.0f;
            }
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
