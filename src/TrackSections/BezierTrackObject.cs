using System.Collections.Generic;
using UnityEngine;

namespace TrackSections {
	/// <summary>
	/// Curved track piece: a cubic Bezier leaving the start waypoint along its forward axis and
	/// reaching the end waypoint along its forward axis; flipped mirrors the piece left to right.
	/// </summary>
	public class BezierTrackObject : TrackObject {
		private const int SEGMENTS = 10;

		public BezierTrackObject(string prefabName, bool flipped) : base(prefabName) {
			if (flipped) {
				Transform transform = gameObject.transform;
				Vector3 scale = transform.localScale;
				scale.x = -scale.x;
				transform.localScale = scale;
				// A mirrored parent mirrors positions only; the waypoints' directions are mirrored here.
				MirrorLocalRotation(endWaypoint);
				if (startWaypoint != transform) {
					MirrorLocalRotation(startWaypoint);
				}
			}
		}

		private static void MirrorLocalRotation(Transform waypoint) {
			Quaternion rotation = waypoint.localRotation;
			waypoint.localRotation = new Quaternion(rotation.x, -rotation.y, -rotation.z, rotation.w);
		}

		public override void AddPathPoints(List<Vector3> points) {
			Vector3 p0 = startWaypoint.position;
			Vector3 p3 = endWaypoint.position;
			float handle = Vector3.Distance(p0, p3) / 3f;
			Vector3 p1 = p0 + startWaypoint.forward * handle;
			Vector3 p2 = p3 - endWaypoint.forward * handle;
			for (int i = 0; i <= SEGMENTS; i++) {
				float t = (float)i / SEGMENTS;
				float u = 1f - t;
				AddPathPoint(points, u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3);
			}
		}
	}
}
