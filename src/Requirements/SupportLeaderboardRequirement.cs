/*
 * Passes when the social platform manager on MainController reports leaderboard UI support; the
 * level context is ignored.
 */
namespace Requirements
{
	public class SupportLeaderboardRequirement : Requirement
	{
		public SupportLeaderboardRequirement()
		{
		}

		#region implemented abstract members of Requirement
		public override bool IsSatisfied (LevelContext levelContext)
		{
			return MainController.instance.socialPlatformManager.SupportLeaderboardUI(); 
		}
		#endregion
	}
}
