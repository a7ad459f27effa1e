/*
 * A description that builds a CurveSection from its game object names.
 */
namespace TrackSections {
	public class CurveSectionDescription: GameObjectSectionDescription {
        public override TrackSection CreateTrackSection() {
            return new CurveSection(this, names);
        }
    }
}
