/*
 * Pooled icon that flies from a world position to a target transform while shrinking, then returns
 * itself to the pool. Awake records the default scale and fly duration, and Restart places the
 * icon and starts the tweens. OnDisable stops the tweens and restores both defaults for reuse.
 */
using UnityEngine;

public class FishPickupFlycon : MonoBehaviour
{
	public Transform targetTransform;
	public Vector3 startPosition;
	public Vector3 positionOffset;
	public float delay;
	public float flyDuration = 0.5f;

	float defaultFlyDuration;
	Vector3 defaultScale;
	
	public void Awake()
	{
		defaultFlyDuration = flyDuration;
		defaultScale = transform.localScale;
	}

	public void Restart()
	{
		Camera camera = NGUITools.FindCameraForLayer(gameObject.layer);
		transform.position = WorldToPointOnCamera(startPosition, camera) + positionOffset;

		// Ignoring time scale keeps the flight going while the time scale is zero. Only this move
		// tween calls OnComplete.
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", targetTransform.position,
			"time", flyDuration,
			"delay", delay,
			"oncomplete", "OnComplete",
			"ignoretimescale", true,
			"easetype", iTween.EaseType.easeOutQuad));

		iTween.ScaleTo(gameObject, iTween.Hash(
			"scale", new Vector3(0.15f, 0.15f, 0.15f),
			"time", flyDuration,
			"delay", delay,
			"ignoretimescale", true,
			"easetype", iTween.EaseType.easeOutQuad));
	}

	public void OnDisable()
	{
		iTween.Stop(gameObject);
		transform.localScale = defaultScale;
		flyDuration = defaultFlyDuration;
	}

	public void OnComplete()
	{
		Utils.GameObjectUtils.GameObjectPoolAwareDestroy (gameObject);
	}

	Vector3 WorldToPointOnCamera(Vector3 position, Camera camera)
	{
		// Maps the main camera's view of the point onto this object's UI camera at depth zero.
		Vector3 ret = Camera.main.WorldToViewportPoint (position);
		ret.z = 0;
		ret = camera.ViewportToWorldPoint (ret);

		return ret;
	}
}
