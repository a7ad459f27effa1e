using UnityEngine;

/// <summary>
/// The camera of the rocket ride: follows the flying player from higher and farther back.
/// </summary>
public class RocketCamera : CameraBehaviour {
	public float height = 8f;
	public float distance = 12f;
	public float damping = 3f;

	public void LateUpdate() {
		Follow(height, distance, damping);
	}
}
