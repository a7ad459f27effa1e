/*
 * Offline fallback manager. Authenticate succeeds at once with a fixed local player, reports
 * friends as loaded, and marks every registered leaderboard as loaded. That lets queued scores
 * flush through NullGameScoreReporter right away.
 */
using UnityEngine;
using Achievements;

namespace Social {
	public class NullSocialPlatformManager: SocialPlatformManager {
	
		override protected RemoteAchievements CreateRemoteAchievements() {
            return new NullRemoteAchievements ();
        }

		public override bool SupportLeaderboardUI() {
			return false;
		}

        public override void Authenticate () {
            // OnAuthenticated calls LoadFriends and LoadLeaderboards, but both are empty in the
            // base class and are not overridden here. The calls below therefore raise the load
            // events directly.
            OnAuthenticated (true);
            OnFriendsLoaded (true);
            foreach (LeaderboardDescription leaderboard in leaderboards) {
                OnLeaderboardLoaded (leaderboard, true);
            }
        }

        override protected void PopulateLocalGameUser(LocalGameUser localGameUser) {
            localGameUser.name = "Local Player";
            localGameUser.uid = localGameUser.name;
        }
					
        override protected GameScoreReporter CreateGameScoreReporter (float score, LeaderboardDescription leaderboard) {
			return new NullGameScoreReporter (score, leaderboard, this);
		}
	}
}
