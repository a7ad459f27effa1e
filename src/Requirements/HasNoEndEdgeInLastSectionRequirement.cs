/*
 * Inverts the end-edge check, so with no last section, which the parent accepts, this one fails.
 */
namespace Requirements
{
	public class HasNoEndEdgeInLastSectionRequirement : HasEndEdgeInLastSectionRequirement
	{
		public HasNoEndEdgeInLastSectionRequirement()
		{
		}

		public override bool IsSatisfied(LevelContext levelContext)
		{
			return !base.IsSatisfied(levelContext);
		}

	}
}
