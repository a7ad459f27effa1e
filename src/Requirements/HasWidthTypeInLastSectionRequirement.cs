/*
 * Passes when the most recent track section ends with the given width type, or when no last
 * section exists, so an empty history always passes.
 */
namespace Requirements
{
	public class HasWidthTypeInLastSectionRequirement : Requirement
	{
		
		int widthType;
		
		public HasWidthTypeInLastSectionRequirement( int widthType )
		{
			this.widthType = widthType;
		}
		
		public override bool IsSatisfied( LevelContext levelContext )
		{
			TrackSections.TrackSectionDescription lastSectionDescription = levelContext.GetLastTrackSectionDescription();
			return lastSectionDescription == null || lastSectionDescription.endWidthType == widthType;
		}
	}
}
