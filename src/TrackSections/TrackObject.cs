using System.Collections.Generic;
using UnityEngine;

namespace TrackSections {
	/// <summary>
	/// One placed track prefab. Its path runs from its "StartWaypoint" child to its "EndWaypoint"
	/// child; without them it is a straight piece of DEFAULT_LENGTH along its forward axis.
	/// </summary>
	public class TrackObject {
		public const float DEFAULT_LENGTH = 20f;

		public GameObject gameObject;
		protected Transform startWaypoint;
		protected Transform endWaypoint;

		public TrackObject(string prefabName) {
			gameObject = MainController.instance.InstantiateGameObjectUnderRootScene(prefabName);
			Transform transform = gameObject.transform;
			startWaypoint = transform.Find("StartWaypoint");
			if (startWaypoint == null) {
				startWaypoint = transform;
			}
			endWaypoint = transform.Find("EndWaypoint");
			if (endWaypoint == null) {
				endWaypoint = new GameObject("EndWaypoint").transform;
				endWaypoint.parent = transform;
				endWaypoint.localPosition = Vector3.forward * DEFAULT_LENGTH;
				endWaypoint.localRotation = Quaternion.identity;
			}
		}

		public Transform GetEndWaypoint() {
			return endWaypoint;
		}

		/// <summary>
		/// Moves and turns the object so that its start waypoint lies on the point, facing its way.
		/// </summary>
		public void MatchStartWaypointToDirectionalPosition(DirectionalPoint3 point) {
			Transform transform = gameObject.transform;
			transform.rotation = point.rotation * Quaternion.Inverse(startWaypoint.rotation) * transform.rotation;
			transform.position += point.position - startWaypoint.position;
		}

		/// <summary>
		/// Appends the object's path, in world space, to the points; a point equal to the last one
		/// is not repeated.
		/// </summary>
		public virtual void AddPathPoints(List<Vector3> points) {
			AddPathPoint(points, startWaypoint.position);
			AddPathPoint(points, endWaypoint.position);
		}

		protected static void AddPathPoint(List<Vector3> points, Vector3 point) {
			if (points.Count == 0 || points[points.Count - 1] != point) {
				points.Add(point);
			}
		}
	}
}
