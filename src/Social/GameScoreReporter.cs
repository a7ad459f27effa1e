/*
 * Holds one pending score for one leaderboard. Report marks it in transit. Subclasses send the
 * score and then call OnReportedScore, which clears the flag, raises the local high score if the
 * new score beats it, and asks the manager to drop the reporter. WriteSaveData and ReadSaveData
 * store the score and leaderboard, so unsent scores survive a restart.
 */
using UnityEngine;
using System.IO;

namespace Social {
	public class GameScoreReporter {

        public SocialPlatformManager socialPlatformManager;
		public float score;
        public LeaderboardDescription leaderboard;
        /// <summary>
        /// True from Report until OnReportedScore runs. While it is set, the manager does not call
        /// Report again.
        /// </summary>
        public bool inTransit;

        public GameScoreReporter (float score, LeaderboardDescription leaderboard, SocialPlatformManager socialPlatformManager) {
			this.socialPlatformManager = socialPlatformManager;
			this.score = score;
			this.leaderboard = leaderboard;
		}

		public virtual void Report() {
			inTransit = true;
		}

		protected void OnReportedScore (bool success) {
			inTransit = false;
			// On failure the reporter stays in the manager's list with inTransit cleared, so
			// ReportUnreportedScores sends it again later.
			if (success) {
				if (score > socialPlatformManager.localGameUser.GetHighScore (leaderboard)) {
					socialPlatformManager.localGameUser.SetHighScore (leaderboard, score);
				}
                socialPlatformManager.OnGameScoreReporterSuccess (this);
            }
		}

        public void WriteSaveData(BinaryWriter writer) {
            writer.Write(score);
            Utils.BinarySaveUtils.WriteDescription(leaderboard, writer);
        }

        public void ReadSaveData(BinaryReader reader) {
            score = reader.ReadSingle ();
            leaderboard = Utils.BinarySaveUtils.ReadDescription(reader) as LeaderboardDescription;
        }
    }
}
