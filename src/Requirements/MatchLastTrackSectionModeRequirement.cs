/*
 * Passes when the mode in effect after the last track section equals the configured mode.
 */
namespace Requirements
{
	public class MatchLastTrackSectionModeRequirement : Requirement
	{
		TrackSections.TrackSectionMode mode;
		
		public MatchLastTrackSectionModeRequirement( TrackSections.TrackSectionMode mode )
		{
			this.mode = mode;
		}
		
		public override bool IsSatisfied( LevelContext levelContext )
		{
			TrackSections.TrackSectionDescription lastSectionDescription = levelContext.GetLastTrackSectionDescription();
			// An empty history and a section flagged as ending its mode both leave Normal in
			// effect, so only a Normal requirement passes there.
			if( lastSectionDescription == null )
			{
				return mode == TrackSections.TrackSectionMode.Normal;
			}
			if( lastSectionDescription.modeEnd == true )
			{
				return mode == TrackSections.TrackSectionMode.Normal;
			}
			
			return lastSectionDescription.trackSectionMode == mode;
		}
	}
}
