using UnityEngine;

namespace Requirements
{
	public class NotSameAsLastSectionRequirement : Requirement
	{
		TrackSections.TrackSectionDescription trackSectionDescription;
		
		public NotSameAsLastSectionRequirement( TrackSections.TrackSectionDescription trackSectionDescription )
		{
			this.trackSectionDescription = trackSectionDescription;
		}

		public override bool IsSatisfied( LevelContext levelContext )
		{
			TrackSections.TrackSectionDescription lastSectionDescription = levelContext.GetLastTrackSectionDescription();
			// Descriptions are compared by reference. When there is no previous section, this
			// passes.
			return lastSectionDescription == null || lastSectionDescription != trackSectionDescription;
		}
	}
}
