using System.Collections.Generic;
using UnityEngine;
using Powerups;

namespace TrackSections {
	/// <summary>
	/// A built piece of the run: its track objects, the path the player follows along them, and
	/// the pickups placed on it.
	/// </summary>
	public abstract class TrackSection {
		/// <summary>
		/// Path distance between two fish.
		/// </summary>
		public const float FISH_SPACING = 5f;
		/// <summary>
		/// Built track length between two powerup pickups.
		/// </summary>
		public const float POWERUP_SPACING = 300f;
		public const string POWERUP_PICKUP_PREFAB_NAME = "PickupPrefabs/powerup_pickup";

		public TrackSectionDescription trackSectionDescription;
		public DirectionalPoint3 startPoint;
		public DirectionalPoint3 endPoint;
		public TrackObject[] trackObjects;
		public TrackSection nextTrackSection;
		public float totalPreviousPathLength;

		private List<Vector3> pathPoints = new List<Vector3>();
		/// <summary>
		/// Path distance from the start to each path point.
		/// </summary>
		private List<float> pathDistances = new List<float>();
		private bool containsPowerup;

		public TrackSection(TrackSectionDescription trackSectionDescription) {
			this.trackSectionDescription = trackSectionDescription;
		}

		/// <summary>
		/// Builds the objects from startPoint on, then places the pickups.
		/// </summary>
		public virtual void initialize(LevelContext levelContext) {
			trackObjects = CreateTrackObjects();
			UpdatePath();
			CreatePickups(levelContext);
		}

		public abstract TrackObject[] CreateTrackObjects();

		protected virtual TrackObject CreateTrackObject(string name) {
			return new TrackObject(name);
		}

		private void UpdatePath() {
			endPoint = trackObjects[trackObjects.Length - 1].GetEndWaypoint().ToDirectionalPoint3();
			pathPoints.Clear();
			foreach (TrackObject trackObject in trackObjects) {
				trackObject.AddPathPoints(pathPoints);
			}
			pathDistances.Clear();
			float distance = 0;
			for (int i = 0; i < pathPoints.Count; i++) {
				if (i > 0) {
					distance += Vector3.Distance(pathPoints[i - 1], pathPoints[i]);
				}
				pathDistances.Add(distance);
			}
		}

		/// <summary>
		/// A row of fish along the path, and a powerup halfway when the last one is far enough back.
		/// </summary>
		private void CreatePickups(LevelContext levelContext) {
			Transform parent = trackObjects[0].gameObject.transform;
			float pathLength = GetPathLength();
			for (float distance = FISH_SPACING / 2; distance < pathLength; distance += FISH_SPACING) {
				levelContext.main.fishPickupGenerator.GenerateFishPickup(levelContext, GetPointAtDistance(distance) + Vector3.up, parent);
			}
			if (levelContext.DistanceFromLastPowerup() >= POWERUP_SPACING) {
				PowerupDescription powerupDescription = levelContext.main.trackGenerator.powerupGenerator.generateNextIngamePowerupDescription(levelContext);
				GameObject pickup = GameObjectDatabase.instance.InstantiateGameObject(POWERUP_PICKUP_PREFAB_NAME, parent);
				pickup.transform.position = GetPointAtDistance(pathLength / 2) + Vector3.up;
				PowerupPickup powerupPickup = pickup.GetComponent<PowerupPickup>();
				if (powerupPickup != null) {
					powerupPickup.powerupDescriptionId = powerupDescription.id;
				}
				containsPowerup = true;
			}
		}

		public bool ContainsPowerup() {
			return containsPowerup;
		}

		public float GetPathLength() {
			return pathDistances.Count > 0 ? pathDistances[pathDistances.Count - 1] : 0;
		}

		/// <summary>
		/// The path length measured flat.
		/// </summary>
		public float GetHorizontalLength() {
			float length = 0;
			for (int i = 1; i < pathPoints.Count; i++) {
				Vector3 segment = pathPoints[i] - pathPoints[i - 1];
				segment.y = 0;
				length += segment.magnitude;
			}
			return length;
		}

		/// <summary>
		/// The point at that path distance; past either end the path goes on straight along the end
		/// directions.
		/// </summary>
		private Vector3 GetPointAtDistance(float distance) {
			if (distance <= 0) {
				return startPoint.position + startPoint.rotation * Vector3.forward * distance;
			}
			for (int i = 1; i < pathPoints.Count; i++) {
				if (distance <= pathDistances[i]) {
					float segmentLength = pathDistances[i] - pathDistances[i - 1];
					return Vector3.Lerp(pathPoints[i - 1], pathPoints[i], (distance - pathDistances[i - 1]) / segmentLength);
				}
			}
			return endPoint.position + endPoint.rotation * Vector3.forward * (distance - GetPathLength());
		}

		/// <summary>
		/// The nearest point of the path and its path distance from the start.
		/// </summary>
		private Vector3 FindClosestPoint(Vector3 point, out float distance) {
			Vector3 closest = pathPoints[0];
			distance = 0;
			float closestSqr = (point - closest).sqrMagnitude;
			for (int i = 1; i < pathPoints.Count; i++) {
				Vector3 segment = pathPoints[i] - pathPoints[i - 1];
				float t = Mathf.Clamp01(Vector3.Dot(point - pathPoints[i - 1], segment) / segment.sqrMagnitude);
				Vector3 candidate = pathPoints[i - 1] + segment * t;
				float candidateSqr = (point - candidate).sqrMagnitude;
				if (candidateSqr < closestSqr) {
					closest = candidate;
					closestSqr = candidateSqr;
					distance = pathDistances[i - 1] + segment.magnitude * t;
				}
			}
			return closest;
		}

		public Vector3 GetClosestPointOnPathFromPoint(Vector3 point) {
			float distance;
			return FindClosestPoint(point, out distance);
		}

		/// <summary>
		/// From the nearest path point to the path point that far ahead of it.
		/// </summary>
		public Vector3 GetForwardVectorAtPoint(Vector3 point, float ahead) {
			float distance;
			Vector3 closest = FindClosestPoint(point, out distance);
			return GetPointAtDistance(distance + ahead) - closest;
		}

		public float GetTotalDistanceTravelled(Vector3 point) {
			float distance;
			FindClosestPoint(point, out distance);
			return totalPreviousPathLength + distance;
		}

		/// <summary>
		/// True once the point is beyond the plane across the end point.
		/// </summary>
		public bool IsPointPastTrackSection(Vector3 point) {
			return Vector3.Dot(point - endPoint.position, endPoint.rotation * Vector3.forward) > 0;
		}

		/// <summary>
		/// Moves and turns the whole section, start point and pickups included, so that it ends on
		/// the point.
		/// </summary>
		public void SetEndPoint(DirectionalPoint3 point) {
			Quaternion turn = point.rotation * Quaternion.Inverse(endPoint.rotation);
			foreach (TrackObject trackObject in trackObjects) {
				Transform transform = trackObject.gameObject.transform;
				transform.position = point.position + turn * (transform.position - endPoint.position);
				transform.rotation = turn * transform.rotation;
			}
			startPoint = new DirectionalPoint3(point.position + turn * (startPoint.position - endPoint.position), turn * startPoint.rotation);
			UpdatePath();
		}

		/// <summary>
		/// Per-frame hook; these sections have nothing to do, their animation players run on their own.
		/// </summary>
		public void Update() {
		}

		/// <summary>
		/// Hook for the player reaching the section; nothing to do here.
		/// </summary>
		public void OnPlayerEnter() {
		}

		/// <summary>
		/// Hook for the player leaving the section, which may come after Destroy; nothing to do here.
		/// </summary>
		public void OnPlayerExit() {
		}

		public void Destroy() {
			foreach (TrackObject trackObject in trackObjects) {
				Object.Destroy(trackObject.gameObject);
			}
		}
	}
}
