/*
 * Completes authentication and all loads synchronously with success, invents ten named friends
 * with random scores, and hands score reports to a NullGameScoreReporter.
 */
using Achievements;

namespace Social
{
	public class FakeSocialPlatformManager : SocialPlatformManager
	{
		public FakeSocialPlatformManager()
		{
		}

		protected override RemoteAchievements CreateRemoteAchievements()
		{
			return new NullRemoteAchievements ();
		}
		
		public override bool SupportLeaderboardUI ()
		{
			return true;
		}
		
		public override void Authenticate ()
		{
			// Authentication, friends and every configured leaderboard report success in sequence
			// within this call.
			OnAuthenticated( true );
			OnFriendsLoaded( true );
			
			foreach( LeaderboardDescription leaderboard in leaderboards )
			{
				OnLeaderboardLoaded( leaderboard, true );
			}
		}

		protected override void PopulateLocalGameUser (LocalGameUser localGameUser)
		{
			localGameUser.name = "Local Player";
			localGameUser.uid = localGameUser.name;
			CreateDummyFriends();
		}

		public void CreateDummyFriends()
		{
			for( int i=0;i<10;i++ )
			{
				GameUser gameUser = new GameUser();
				PopulateDummyGameUser( gameUser, i );
				localGameUser.friends.Add( gameUser );
			}
		}
		
		public void PopulateDummyGameUser( GameUser gameUser, int index )
		{
			// Each friend gets a score from RandomUtils.RangeInt(50, 2000) on the distance-run
			// leaderboard only.
			gameUser.SetHighScore( MainController.instance.distanceRunLeaderboardDescription, Utils.RandomUtils.RangeInt( 50, 2000 ) );
			// Names double as uids, so the local user is "Local Player" and friends are "Dummy 0"
			// to "Dummy 9".
			gameUser.name = "Dummy " + index;
			gameUser.uid = gameUser.name;
		}

		protected override GameScoreReporter CreateGameScoreReporter(float score, LeaderboardDescription leaderboard)
		{
			return new NullGameScoreReporter( score, leaderboard, this );
		}
	}
}
