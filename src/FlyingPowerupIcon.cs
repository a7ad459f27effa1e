/*
 * Animates a powerup icon across the HUD in two iTween legs. Start pops the icon in from zero
 * scale at the on-screen spot of startPosition and flies it to a point near the top centre.
 * OnComplete1 waits two seconds, then flies it to endTransform while shrinking it to nothing, and
 * OnComplete2 destroys it. startPosition and endTransform must be set before Start runs.
 */
using UnityEngine;

public class FlyingPowerupIcon : MonoBehaviour
{
	public Vector3 startPosition;

	public Transform endTransform;

	public Camera uiCamera;

	/// <summary>
	/// These are viewport coordinates: (0.5, 0.85) is horizontally centred and 85% of the way up
	/// the UI camera's view.
	/// </summary>
	public Vector3 flyToViewportPosition = new Vector3(0.5f, 0.85f, 0f);

	public void Start()
	{
		base.transform.parent = MainGame.instance.hudPanel.transform;
		this.uiCamera = NGUITools.FindCameraForLayer(base.transform.gameObject.layer);
		base.transform.position = this.WorldToPointOnUiCamera(this.startPosition);
		Vector3 position = this.uiCamera.ViewportToWorldPoint(this.flyToViewportPosition);
		iTween.ScaleFrom(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0,
			"z",
			0,
			"time",
			1,
			"easetype",
			iTween.EaseType.easeOutBack
		}));
		// iTween calls the oncomplete method by name on this object, so renaming OnComplete1 or
		// OnComplete2 breaks the chain.
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"position",
			position,
			"time",
			1,
			"oncomplete",
			"OnComplete1"
		}));
	}

	public void OnComplete1()
	{
		// The target is read at this moment, so later movement of endTransform is not followed.
		Vector3 position = this.WorldToPointOnUiCamera(this.endTransform.position);
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"position",
			position,
			"time",
			1,
			"delay",
			2,
			"oncomplete",
			"OnComplete2"
		}));
		iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			0,
			"y",
			0,
			"z",
			0,
			"time",
			1,
			"delay",
			2
		}));
	}

	public void OnComplete2()
	{
		Object.Destroy(base.gameObject);
	}

	private Vector3 WorldToPointOnCamera(Vector3 position, Camera camera)
	{
		Vector3 viewportPoint = Camera.main.WorldToViewportPoint(position);
		return camera.ViewportToWorldPoint(viewportPoint);
	}

	private Vector3 WorldToPointOnUiCamera(Vector3 position)
	{
		// Projects a world point through the main camera into viewport space and back out on the
		// UI camera, then zeroes z so the icon lies flat on the HUD plane.
		Vector3 point = Camera.main.WorldToViewportPoint(position);
		point = this.uiCamera.ViewportToWorldPoint(point);
		point.z = 0f;
		return point;
	}

	private void Update()
	{
	}
}
