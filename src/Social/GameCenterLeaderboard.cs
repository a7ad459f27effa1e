/*
 * Wraps one friends-only, all-time platform leaderboard for a description. LoadScores polls the
 * platform load on MainController's coroutine runner, then copies scores into the local user and
 * friends already known to the manager and raises loadCompleteEvent. Friends added later get
 * scores through TrySetGameUserHighscore, which the manager calls only for ready leaderboards.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace Social
{
	public class GameCenterLeaderboard
	{
		public GameCenterSocialPlatformManager gameCenterSocialPlatformManager;
		public LeaderboardDescription leaderboardDescription;
		public ILeaderboard leaderboard;
		public bool ready = false;
		
		public GameCenterLeaderboard( GameCenterSocialPlatformManager gameCenterSocialPlatformManager, LeaderboardDescription leaderboardDescription )
		{
			this.gameCenterSocialPlatformManager = gameCenterSocialPlatformManager;
			this.leaderboardDescription = leaderboardDescription;
			
			leaderboard = UnityEngine.Social.CreateLeaderboard();
			
			leaderboard.id = leaderboardDescription.id.ToString();
			leaderboard.userScope = UserScope.FriendsOnly;
			leaderboard.timeScope = TimeScope.AllTime;
		}
		
		public event Action<GameCenterLeaderboard,bool> loadCompleteEvent;
		
		public void LoadScores()
		{
			// The class is no MonoBehaviour, so the coroutine runs on MainController.
			MainController.instance.StartCoroutine( DoLoadScores() );
		}
		
		private IEnumerator DoLoadScores()
		{
			// LoadScores is passed no callback; completion is found by polling loading once per
			// frame.
			leaderboard.LoadScores( null );

			while( leaderboard.loading )
			{
				yield return null;
			}
			
			// Success means the platform returned a score for the local user; with no local score
			// nothing is copied and ready becomes false.
			LoadScoresCallback( leaderboard.localUserScore != null );
		}
		
		private void LoadScoresCallback( bool success )
		{
			if( success )
			{
				LocalGameUser localGameUser = gameCenterSocialPlatformManager.localGameUser;
				
				SetGameUserHighscore( localGameUser, leaderboard.localUserScore );
				
				foreach( IScore score in leaderboard.scores )
				{
					// Scores of players not in the friend list are ignored.
					GameUser gameUser = localGameUser.GetFriend( score.userID );
					if( gameUser != null )
					{
						SetGameUserHighscore( gameUser, score );
					}
				}
			}
			ready = success;
			
			if( loadCompleteEvent != null ) loadCompleteEvent( this, success );
		}

		public void TrySetGameUserHighscore( GameUser gameUser )
		{
			IScore userScore = FindScoreForGameUser( gameUser );
			
			if( userScore != null )
			{
				SetGameUserHighscore( gameUser, userScore );
			}
		}
		
		private void SetGameUserHighscore( GameUser gameUser, IScore score )
		{
			// Stored values pass through ConvertFromReportedScore before becoming high scores.
			gameUser.SetHighScore( leaderboardDescription, leaderboardDescription.ConvertFromReportedScore( score.value ) );
		}
		
		private IScore FindScoreForGameUser( GameUser gameUser )
		{
			foreach( IScore score in leaderboard.scores )
			{
				if( score.userID == gameUser.uid )
				{
					return score;
				}
			}
			return null;
		}
	}
}
