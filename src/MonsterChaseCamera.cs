using UnityEngine;

/// <summary>
/// The camera of the run: follows the player from behind and above.
/// </summary>
public class MonsterChaseCamera : CameraBehaviour {
	public float height = 4f;
	public float distance = 7f;
	public float damping = 5f;

	public void LateUpdate() {
		Follow(height, distance, damping);
	}

	public void ResetCameraInstantly() {
		transform.position = GetFollowPosition(height, distance);
		transform.LookAt(MainGame.instance.playerController.cachedTransform);
	}
}
