using UnityEngine;

/// <summary>
/// Turns the object so its forward points against the forward of its layer's NGUI camera, every
/// frame.
/// </summary>
public class AlwaysFaceForward : MonoBehaviour {
		
		private Transform thisTransform;
		private Transform cameraTransform;
		
		// Use this for initialization
		public void Start () {
			thisTransform = transform;
			cameraTransform = NGUITools.FindCameraForLayer(this.gameObject.layer).transform;
		}
		
		// Update is called once per frame
		void LateUpdate () {
			thisTransform.forward = -cameraTransform.forward;
		}
		
	}
