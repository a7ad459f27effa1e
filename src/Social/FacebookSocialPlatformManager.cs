/*
 * Signs in through FacebookAccess and loads the app's score list into the local user and friends.
 * Authenticate requires the "publish_actions" permission and then a basic-info request; login
 * events rerun authentication while not ready, or reload scores while they have not loaded. All
 * scores go to the first leaderboard, which is also the default one for reporting.
 */
using System;
using UnityEngine;

namespace Social
{
	public class FacebookSocialPlatformManager : SocialPlatformManager
	{
		private const int MAX_FRIEND_COUNT = 50;
		/// <summary>
		/// Set while the basic-info request is pending so login events arriving meanwhile do not
		/// start another.
		/// </summary>
		private bool authenticating = false;

		/// <summary>
		/// True after a successful score load and false after a failed one; login events reload
		/// only while it is false.
		/// </summary>
		private bool scoresReady = false;

		public FacebookSocialPlatformManager()
		{
			FacebookAccess.loginEvent += OnLoginEvent;
		}
		
		private void OnLoginEvent(bool success, string message)
		{
			if( success && !authenticating )
			{
				if( !ready )
				{
					Authenticate();
				}
				else if( !scoresReady )
				{
					LoadFriends();
				}
			}
		}

		protected override Achievements.RemoteAchievements CreateRemoteAchievements ()
		{
			return new Achievements.FacebookRemoteAchievements();
		}
		
		public override bool SupportLeaderboardUI ()
		{
			return false;
		}
		
		public override void Authenticate ()
		{
			// Without the permission authentication fails immediately and no user info is
			// requested.
			if( FacebookAccess.HasSessionPermission( "publish_actions" ) )
			{
				authenticating = true;
				FacebookAccess.GetBasicInfo( OnGetUserIdComplete );
			}
			else
			{
				OnAuthenticated( false );
			}
		}
		
		private void OnGetUserIdComplete( bool success, string error )
		{
			authenticating = false;
			OnAuthenticated( success );
		}
		

		protected override void PopulateLocalGameUser (LocalGameUser localGameUser)
		{
			localGameUser.name = FacebookAccess.userFirstName;
			localGameUser.uid = FacebookAccess.userId;
			localGameUser.profileImageUrl = FacebookAccess.userPictureUrl;
			
			// Clears old scores; LoadFriends later sets the user's own score from the list.
			localGameUser.highScores.Clear();
		}

		protected override GameScoreReporter CreateGameScoreReporter (float score, LeaderboardDescription leaderboard)
		{
			return new FacebookGameScoreReporter( score, leaderboard, this );
		}
		
		public LeaderboardDescription GetDefaultLeaderboard()
		{
			//returns first leaderboard
			if( leaderboards.Count > 0 )
			{
				return leaderboards[ 0 ];
			}
			else
			{
				return null;
			}
		}
		
		public override void LoadFriends ()
		{
			// The response is parsed into FacebookScoresJSONRootNode; a non-empty error string or
			// an OAuth exception counts as failure.
			Facebook.instance.graphRequest(
				MainController.instance.facebookAppId + "/scores?fields=user.fields(id,first_name,picture),score",
				 ( string error, object obj ) => {
					if( string.IsNullOrEmpty( error ) && !FacebookAccess.IsOAuthException( error, obj ) )
					{
						FacebookScoresJSONRootNode root = new FacebookScoresJSONRootNode();
						root.Initialize( obj );
						
						if( root.data != null )
						{
							foreach( FacebookScoresJSONDataListNode dataNode in root.data )
							{
								if( dataNode != null && dataNode.user != null )
								{
									string friendUid = dataNode.user.id;
									
									int score = dataNode.score;

									// The user's own entry sets their high score instead of
									// becoming a friend.
									if( friendUid == localGameUser.uid )
									{
										localGameUser.SetHighScore( leaderboards[ 0 ], score );
									}
									else if( score > 0 && localGameUser.friends.Count < MAX_FRIEND_COUNT )
									{
										// Only friends with a positive score are added, up to
										// MAX_FRIEND_COUNT of 50; later entries are dropped.
										GameUser gameUser = new GameUser();
										gameUser.uid = friendUid;
										gameUser.name = dataNode.user.first_name;
										// A silhouette picture stores no URL.
										gameUser.profileImageUrl = dataNode.user.picture.data.is_silhouette ? null : dataNode.user.picture.data.url;
										gameUser.SetHighScore( leaderboards[ 0 ], score );
										localGameUser.friends.Add( gameUser );
									}
								}
							}
						}
						
						OnFriendsLoaded( true );
						OnLeaderboardLoaded( GetDefaultLeaderboard(), true );
						
						scoresReady = true;
					}
					else
					{
						OnFriendsLoaded( false );
						OnLeaderboardLoaded( GetDefaultLeaderboard(), false );
						scoresReady = false;
					}
				}
			);
		}
	}
}
