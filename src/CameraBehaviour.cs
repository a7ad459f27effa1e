using UnityEngine;

/// <summary>
/// Base of the main camera's behaviours; only one is enabled at a time, so enabling one turns
/// the others off.
/// </summary>
public abstract class CameraBehaviour : MonoBehaviour {
	public virtual void OnEnable() {
		foreach (CameraBehaviour cameraBehaviour in GetComponents<CameraBehaviour>()) {
			if (cameraBehaviour != this) {
				cameraBehaviour.enabled = false;
			}
		}
	}

	/// <summary>
	/// The point behind and above the player from which the camera looks at it.
	/// </summary>
	protected Vector3 GetFollowPosition(float height, float distance) {
		Transform target = MainGame.instance.playerController.cachedTransform;
		return target.position - target.forward * distance + Vector3.up * height;
	}

	/// <summary>
	/// Moves towards the follow point, the given share of the way per second, and looks at the player.
	/// </summary>
	protected void Follow(float height, float distance, float damping) {
		transform.position = Vector3.Lerp(transform.position, GetFollowPosition(height, distance), Mathf.Clamp01(damping * Time.deltaTime));
		transform.LookAt(MainGame.instance.playerController.cachedTransform);
	}
}
