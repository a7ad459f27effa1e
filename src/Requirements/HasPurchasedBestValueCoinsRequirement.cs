/*
 * Ignores the level context and passes only when the stored "purchasedBestValueCoins" preference
 * is true; it defaults to false when unset.
 */
namespace Requirements
{
	public class HasPurchasedBestValueCoinsRequirement : Requirement
	{
		public HasPurchasedBestValueCoinsRequirement()
		{
		}
		#region implemented abstract members of Requirement
		public override bool IsSatisfied (LevelContext levelContext)
		{
			return Prefs.GetBool("purchasedBestValueCoins", false);
		}
		#endregion
	}
}
