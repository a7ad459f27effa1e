/*
 * Posts a score only for the manager's default leaderboard and only when it beats the local user's
 * stored high score; every other case completes at once through OnReportedScore(true).
 */
using UnityEngine;

namespace Social
{
	public class FacebookGameScoreReporter : GameScoreReporter
	{
		public FacebookGameScoreReporter( float score, LeaderboardDescription leaderboard, SocialPlatformManager socialPlatformManager ) : base( score, leaderboard, socialPlatformManager )
		{
		}

		public override void Report()
		{
			base.Report();
			
			if( IsValidLeaderboard( leaderboard ) )
			{
				if( score > socialPlatformManager.localGameUser.GetHighScore( leaderboard ) )
				{
					// The score is floored before posting, so 123.9 is sent as 123.
					FacebookAccess.PostScore( Mathf.FloorToInt( score ), OnReportedScore );
				}
				else
				{
					OnReportedScore( true );
				}
			}
			else
			{
				OnReportedScore( true );
			}
		}
		
		public FacebookSocialPlatformManager facebookSocialPlaformManager
		{
			get
			{
				return this.socialPlatformManager as FacebookSocialPlatformManager;
			}
		}

		private bool IsValidLeaderboard( LeaderboardDescription leaderboardDescription )
		{
			// Compares by id with the first leaderboard of the owning
			// FacebookSocialPlatformManager.
			return leaderboardDescription.id == facebookSocialPlaformManager.GetDefaultLeaderboard().id;
		}
	}
}
