/*
 * Submits a floored score through AGSLeaderboardsClient and waits for the success or failure event
 * for this leaderboard.
 */
using UnityEngine;

namespace Social
{
	public class GameCircleGameScoreReporter : GameScoreReporter
	{
		public GameCircleGameScoreReporter( float score, LeaderboardDescription leaderboard, SocialPlatformManager socialPlatformManager ) : base( score, leaderboard, socialPlatformManager )
		{
		}

		public override void Report()
		{
			base.Report();
			
			// The events are static and shared, so the handlers below filter by leaderboard id.
			AGSLeaderboardsClient.SubmitScoreFailedEvent += OnSubmitScoreFailedEvent;
			AGSLeaderboardsClient.SubmitScoreSucceededEvent += OnSubmitScoreSucceededEvent;
			
			// Flooring sends 123.9 as 123.
			AGSLeaderboardsClient.SubmitScore( leaderboard.id.ToString(), Mathf.FloorToInt( score ) );
		}
		
		private void RemoveEventListeners()
		{
			AGSLeaderboardsClient.SubmitScoreFailedEvent -= OnSubmitScoreFailedEvent;
			AGSLeaderboardsClient.SubmitScoreSucceededEvent -= OnSubmitScoreSucceededEvent;
		}
		
		private void OnSubmitScoreSucceededEvent( string leaderboardId )
		{
			// Events for other leaderboards are ignored; the first matching result unsubscribes
			// both handlers before OnReportedScore runs.
			if( leaderboardId == leaderboard.id.ToString() )
			{
				RemoveEventListeners();
				OnReportedScore( true );
			}
		}
		
		private void OnSubmitScoreFailedEvent( string leaderboardId, string error )
		{
			if( leaderboardId == leaderboard.id.ToString() )
			{
				RemoveEventListeners();
				OnReportedScore( false );
			}
		}
	}
}
