/*
 * An approach-triggered description whose only change is that it builds a FallingPillarSection.
 */
using UnityEngine;

namespace TrackSections {
	public class FallingPillarSectionDescription: AnimateOnPlayerApproachSectionDescription {
        
        public override TrackSection CreateTrackSection() {
            return new FallingPillarSection(this, names);
        }
    }
}
