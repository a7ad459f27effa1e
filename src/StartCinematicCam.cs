using UnityEngine;

/// <summary>
/// The start of a run: the camera swings round from in front of the player to behind it, then
/// hands over to the chase camera.
/// </summary>
public class StartCinematicCam : CameraBehaviour {
	public float duration = 2f;
	public float height = 2f;
	public float distance = 6f;

	private float startTime;

	public override void OnEnable() {
		base.OnEnable();
		startTime = Time.time;
	}

	public void LateUpdate() {
		MonsterChaseCamera chaseCamera = GetComponent<MonsterChaseCamera>();
		float t = (Time.time - startTime) / duration;
		if (t >= 1f) {
			chaseCamera.enabled = true;
			chaseCamera.ResetCameraInstantly();
			return;
		}
		Transform target = MainGame.instance.playerController.cachedTransform;
		float smooth = Mathf.SmoothStep(0f, 1f, t);
		Vector3 offset = Quaternion.AngleAxis(180f * (1f - smooth), Vector3.up) * (-target.forward * Mathf.Lerp(distance, chaseCamera.distance, smooth));
		transform.position = target.position + offset + Vector3.up * Mathf.Lerp(height, chaseCamera.height, smooth);
		transform.LookAt(target);
	}
}
