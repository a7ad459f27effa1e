/*
 * A reporter that sends nothing. Report completes at once as a success, so the score updates the
 * local high score and the reporter is removed from the queue.
 */
using UnityEngine;

namespace Social {
	public class NullGameScoreReporter: GameScoreReporter {
		public NullGameScoreReporter (float score, LeaderboardDescription leaderboard, SocialPlatformManager socialPlatformManager): base (score, leaderboard, socialPlatformManager) {

		}

		public override void Report() {
			base.Report ();
			OnReportedScore(true);
		}
    }
}
