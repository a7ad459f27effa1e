/*
 * Passes when the most recent track section description has an end edge, and also when there is no
 * last section yet, so an empty history never blocks it.
 */
namespace Requirements
{
	public class HasEndEdgeInLastSectionRequirement : Requirement
	{
		public HasEndEdgeInLastSectionRequirement()
		{
		}

		#region implemented abstract members of Requirement
		public override bool IsSatisfied (LevelContext levelContext)
		{
			TrackSections.TrackSectionDescription lastSectionDescription = levelContext.GetLastTrackSectionDescription();
			return lastSectionDescription == null || lastSectionDescription.hasEndEdge;
		}
		#endregion
	}
}
