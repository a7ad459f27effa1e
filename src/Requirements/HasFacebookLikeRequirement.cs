namespace Requirements
{
	/// <summary>
	/// Passes once the player has liked the game's Facebook page.
	/// </summary>
	public class HasFacebookLikeRequirement : Requirement
	{
		public HasFacebookLikeRequirement()
		{
		}

		public override bool IsSatisfied(LevelContext levelContext)
		{
			return Prefs.GetBool("FacebookLiked", false);
		}
	}
}
