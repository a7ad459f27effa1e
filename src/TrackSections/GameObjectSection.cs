/*
 * A section built from a list of prefab names laid end to end. Each track object's start waypoint
 * is placed at the previous object's end waypoint, beginning at the section's startPoint.
 */
using UnityEngine;

namespace TrackSections {
    public class GameObjectSection : TrackSection {
        string[] gameObjectNames;

        public GameObjectSection(TrackSectionDescription trackSectionDescription, string[] gameObjectNames)
            : base(trackSectionDescription) {
            this.gameObjectNames = gameObjectNames;
        }

        public GameObject gameObject {
            get {
                // Reads the first entry of trackObjects, so it needs at least one name and the
                // track objects must already exist.
                return trackObjects[0].gameObject;
            }
        }

        public override TrackObject[] CreateTrackObjects() {
            TrackObject[] trackObjects = new TrackObject[gameObjectNames.Length];
            DirectionalPoint3 nextPosition = startPoint;
            for (int i = 0; i < gameObjectNames.Length; i++) {
                trackObjects[i] = CreateTrackObject(gameObjectNames[i]);
                // The first object starts at startPoint, and each later object starts where the
                // one before it ends.
                trackObjects[i].MatchStartWaypointToDirectionalPosition(nextPosition);
                nextPosition = trackObjects[i].GetEndWaypoint().ToDirectionalPoint3();
            }
            return trackObjects;
        }
    }
}
