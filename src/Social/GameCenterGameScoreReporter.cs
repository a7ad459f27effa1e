/*
 * Sends the score through UnityEngine.Social after ConvertToReportableScore, using the
 * leaderboard's numeric id as a string; the platform callback goes to OnReportedScore.
 */
using UnityEngine;

namespace Social
{
	public class GameCenterGameScoreReporter : GameScoreReporter
	{
		public GameCenterGameScoreReporter( float score, LeaderboardDescription leaderboard, SocialPlatformManager socialPlatformManager ) : base( score, leaderboard, socialPlatformManager )
		{
		}

		public override void Report()
		{
			base.Report();
			UnityEngine.Social.ReportScore( leaderboard.ConvertToReportableScore( score ), leaderboard.id.ToString(), OnReportedScore );
		}

	}
}
