/*
 * Passes when the most recent track section ends with the given height type, or when no last
 * section exists yet, so the first section is never rejected by height.
 */
namespace Requirements
{
	public class HasHeightTypeInLastSectionRequirement : Requirement
	{

		int heightType;

		public HasHeightTypeInLastSectionRequirement( int heightType )
		{
			this.heightType = heightType;
		}

		public override bool IsSatisfied( LevelContext levelContext )
		{
			TrackSections.TrackSectionDescription lastSectionDescription = levelContext.GetLastTrackSectionDescription();
			return lastSectionDescription == null || lastSectionDescription.endHeightType == heightType;
		}
	}
}
