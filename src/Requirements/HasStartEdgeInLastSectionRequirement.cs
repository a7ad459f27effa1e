/*
 * Passes only when a last track section exists and has a start edge; unlike the end-edge check, an
 * empty history fails.
 */
namespace Requirements
{
	public class HasStartEdgeInLastSectionRequirement : Requirement
	{
		public HasStartEdgeInLastSectionRequirement()
		{
		}

		public override bool IsSatisfied(LevelContext levelContext)
		{
			TrackSections.TrackSectionDescription lastSectionDescription = levelContext.GetLastTrackSectionDescription();
			return lastSectionDescription != null && lastSectionDescription.hasStartEdge;
		}
	}
}
