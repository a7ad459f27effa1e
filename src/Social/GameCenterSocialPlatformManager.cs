/*
 * Connects to the platform via UnityEngine.Social. Authenticate builds one GameCenterLeaderboard
 * per description before signing in, so LoadLeaderboards needs it to have run first. Friends are
 * copied into the local user, and each new friend takes scores from leaderboards already loaded;
 * scores loaded later reach friends through the leaderboard's own callback. Readiness follows the
 * platform's authenticated flag, and the native achievements and leaderboard UIs are supported.
 */
using System.Collections.Generic;
using Achievements;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Social
{
	public class GameCenterSocialPlatformManager : SocialPlatformManager
	{
		 /// <summary>
		 /// Null until Authenticate runs.
		 /// </summary>
		 List<GameCenterLeaderboard> gameCenterLeaderboards;
		
		public GameCenterSocialPlatformManager()
		{
		}
		
		public override bool ready
		{
			get
			{
				return UnityEngine.Social.localUser.authenticated;
			}
		}

		public override void Authenticate()
		{
			// Rebuilt on each call, so wrappers and their loaded scores from an earlier call are
			// dropped.
			gameCenterLeaderboards = new List<GameCenterLeaderboard>();
			
			foreach( LeaderboardDescription leaderboard in leaderboards )
			{
				gameCenterLeaderboards.Add( new GameCenterLeaderboard( this, leaderboard ) );
			}
			
			UnityEngine.Social.localUser.Authenticate( OnGameCenterAuthenticated );
		}
		
		private void OnGameCenterAuthenticated( bool success )
		{
			OnAuthenticated( success );
		}
		
		public override void LoadFriends()
		{
			UnityEngine.Social.localUser.LoadFriends( LoadFriendsCallback );
		}
		
		private void LoadFriendsCallback( bool success )
		{
			if( success )
			{
				ILocalUser localUser = UnityEngine.Social.localUser;
				
				foreach( IUserProfile platformUser in localUser.friends )
				{
					GameUser gameUser = new GameUser();
					PopulateGameUser( gameUser, platformUser );
					
					localGameUser.friends.Add( gameUser );
					
					foreach( GameCenterLeaderboard gameCenterLeaderboard in gameCenterLeaderboards )
					{
						// Leaderboards still loading are skipped here; their callback fills in
						// this friend later, since the friend is already in the list by then.
						if( gameCenterLeaderboard.ready )
						{
							gameCenterLeaderboard.TrySetGameUserHighscore( gameUser );
						}
					}
				}
			}
			
			OnFriendsLoaded( success );
		}

		public override void LoadLeaderboards ()
		{
			foreach( GameCenterLeaderboard gameCenterLeaderboard in gameCenterLeaderboards )
			{
				// Each wrapper's completion is forwarded to OnLeaderboardLoaded with its
				// description.
				gameCenterLeaderboard.loadCompleteEvent += OnLeaderboardLoadComplete;
				gameCenterLeaderboard.LoadScores();
			}
		}

		private void OnLeaderboardLoadComplete( GameCenterLeaderboard gameCenterLeaderboard, bool success )
		{
			OnLeaderboardLoaded( gameCenterLeaderboard.leaderboardDescription, success );
		}

		private string [] GetUserIds( GameUser [] gameUsers )
		{
			string [] result = new string[ gameUsers.Length ];
			for( int i=0;i<result.Length;i++ )
			{
				result[ i ] = gameUsers[ i ].uid;
			}
			return result;
		}

		protected override RemoteAchievements CreateRemoteAchievements ()
		{
			return new GameCenterRemoteAchievements();
		}

		protected override void PopulateLocalGameUser(LocalGameUser localGameUser)
		{
			PopulateGameUser( localGameUser, UnityEngine.Social.localUser );
			
			// Profile images of the old friends are destroyed before the list is cleared, so they
			// are released rather than left behind.
			foreach( GameUser friend in localGameUser.friends )
			{
				GameObject.Destroy( friend.profileImage );
			}
			
			localGameUser.friends.Clear();
		}
		
		private void PopulateGameUser( GameUser gameUser, IUserProfile platformUser )
		{
			gameUser.name = platformUser.userName;
			gameUser.uid = platformUser.id;
			
			// An image of exactly 76 by 76 pixels is stored as no image; any other size, or none,
			// is kept as is.
			if( platformUser.image != null && platformUser.image.width == 76 && platformUser.image.height == 76  )
			{
				gameUser.profileImage = null;
			}
			else
			{
				gameUser.profileImage = platformUser.image;
			}
			
			// Clears scores so only freshly loaded values apply.
			gameUser.highScores.Clear();
		}

		public override void ShowAchievementsUI()
		{
			UnityEngine.Social.ShowAchievementsUI();
		}

		public override void ShowLeaderboardUI()
		{
			UnityEngine.Social.ShowLeaderboardUI();
		}

		public override bool SupportAchievementsUI()
		{
			return true;
		}

		public override bool SupportLeaderboardUI()
		{
			return true;
		}
		
		public override bool SupportsFixedPointScore()
		{
			return true;
		}
		
		protected override GameScoreReporter CreateGameScoreReporter(float score, LeaderboardDescription leaderboard)
		{
			return new GameCenterGameScoreReporter( score, leaderboard, this );
		}
	}
}
