/*
 * A section whose track objects are BezierTrackObjects built with the description's flipped flag.
 * Placement and chaining come from GameObjectSection.
 */
using UnityEngine;

namespace TrackSections {
	public class CurveSection: GameObjectSection {

		public CurveSection (TrackSectionDescription trackSectionDescription, string[] gameObjectNames): base (trackSectionDescription, gameObjectNames) {
			
		}

		protected override TrackObject CreateTrackObject (string name) {
			return new BezierTrackObject (name, trackSectionDescription.flipped);
		}
	}
}
