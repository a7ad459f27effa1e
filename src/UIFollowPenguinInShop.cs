/*
 * In LateUpdate, sets this UI object's x to where target appears on screen, keeping the y and z it
 * had at Start.
 */
using UnityEngine;

public class UIFollowPenguinInShop : MonoBehaviour {

	public Transform target;
	private Transform thisTransform;

	private Camera uiCamera ;

	Vector3 newPosition;
	
// Use this for initialization
	void Start () {
		uiCamera = NGUITools.FindCameraForLayer(transform.gameObject.layer);
		thisTransform = transform;
		newPosition = thisTransform.position;
	}

	void LateUpdate(){
		newPosition.x = WorldToPointOnCamera(target.position, uiCamera).x;
		thisTransform.position = newPosition;
	}

	/// <summary>
	/// Passes through viewport coordinates, 0 to 1 across the screen, so the main camera's view
	/// maps onto the UI camera's.
	/// </summary>
	private Vector3 WorldToPointOnCamera(Vector3 position, Camera camera) {
		var point = Camera.main.WorldToViewportPoint(position);
		point.z = 0;
		point = camera.ViewportToWorldPoint(point);
		return point;
	}
	
}
