/*
 * Negates the ownership check, so it passes only when the item is neither collected in the current
 * game nor owned by the local player.
 */
namespace Requirements
{
	public class NotOwnsItemInInventoryRequirement : OwnsItemInInventoryRequirement
	{
		public NotOwnsItemInInventoryRequirement( Description itemDescription ) : base( itemDescription )
		{
		}

		public NotOwnsItemInInventoryRequirement()
		{
		}

		#region implemented abstract members of Requirement
		public override bool IsSatisfied (LevelContext levelContext)
		{
			return !base.IsSatisfied (levelContext);
		}
		#endregion
	}

}
