using System.Collections.Generic;
using UnityEngine;

namespace TrackSections {
    /// <summary>
    /// Straight made of a start piece, length middle pieces and an end piece.
    /// </summary>
    public class StraightSection : TrackSection {
        public int length;

        public StraightSection(TrackSectionDescription trackSectionDescription) : base(trackSectionDescription) {
            // initializations in initialize() where levelContext is available
        }

        public StraightSectionDescription straightSectionDescription {
            get {
                return trackSectionDescription as StraightSectionDescription;
            }
        }

        /// <summary>
        /// Returns floor(r * (max - min)) + min. With max 1 and min 3 the result lies between 1 and
        /// 3: r up to 0.5 gives 2, anything higher gives 1, and only r of 0 gives 3.
        /// </summary>
        int generateLength(LevelContext levelContext) {
            int maxTrackSectionLength = getMaxTrackSectionLength (levelContext);
            int minTrackSectionLength = getMinTrackSectionLength (levelContext);

            return Mathf.FloorToInt(Random.value * (maxTrackSectionLength - minTrackSectionLength)) + minTrackSectionLength;
        }

        /// <summary>
        /// length must be set before base.initialize, which builds the objects from it.
        /// </summary>
        public override void initialize(LevelContext levelContext) {
            length = generateLength(levelContext);
            base.initialize (levelContext);
        }

        int getMaxTrackSectionLength(LevelContext levelContext) {
            return 1;
        }
        
        int getMinTrackSectionLength(LevelContext levelContext)
        {
            return 3;
        }

        public override TrackObject[] CreateTrackObjects() {
            List<TrackObject> trackObjects = new List<TrackObject>();
            trackObjects.Add(CreateTrackObject(straightSectionDescription.startGameObjectName, startPoint));

            // Each middle piece starts at the end waypoint of the piece before it.
            for(int i = 0; i < length; i++) {
                // a little hack to continue instantiating the same game object
                trackObjects.Add(CreateTrackObject(straightSectionDescription.midGameObjectName, trackObjects[trackObjects.Count - 1].GetEndWaypoint().ToDirectionalPoint3()));
            }

            trackObjects.Add(CreateTrackObject(straightSectionDescription.endGameObjectName, trackObjects[trackObjects.Count - 1].GetEndWaypoint().ToDirectionalPoint3()));

            return trackObjects.ToArray();
        }

        TrackObject CreateTrackObject(string name, DirectionalPoint3 position) {
            // A missing start or end name falls back to the middle piece's prefab.
            if (name == null) { // a little hack for defaulting to avoid adding more properties to the xml
                name = straightSectionDescription.midGameObjectName;
            }
            TrackObject trackObject = CreateTrackObject(name);
            trackObject.MatchStartWaypointToDirectionalPosition(position);
            return trackObject;
        }
    }
}
