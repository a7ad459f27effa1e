/*
 * Each OnImpact call shakes the camera, spawns the particle effect at one of several local offsets
 * when a particle is set, and plays the impact clip when one is set. OnDrawGizmos marks every
 * offset with a magenta sphere.
 */
using UnityEngine;

public class AnimationEventOnFallingImpact : MonoBehaviour {

	public AudioClip impactAudioClip;

	public GameObject particle;

	public Vector3 shakeAmout = new Vector3(0.5f, 0.5f, 0.5f);
	public float shakeDuration = 0.5f;

	public Vector3[] particlePositionOffsets = new Vector3[1];

	/// <summary>
	/// offsetIndex must index particlePositionOffsets when particle is set; by default the array
	/// holds one zero vector, so only 0 is valid.
	/// </summary>
	public void OnImpact(int offsetIndex){
		Utils.CameraUtils.ShakeCamera(shakeAmout, shakeDuration);
			
		if(particle != null){
			GameObject particleInstance = MainGame.instance.InstantiateEffectGameObject(particle);
			// Parenting first turns the local offset into a position relative to this object; the
			// instance is then moved under the root scene and its rotation reset.
			particleInstance.transform.parent = transform;
			particleInstance.transform.localPosition = particlePositionOffsets[offsetIndex];
			MainController.instance.AttachToRootScene(particleInstance.transform);
			particleInstance.transform.rotation = Quaternion.identity;
		}
		
		if(impactAudioClip != null){
			Utils.GameObjectUtils.PlayAudio(gameObject, impactAudioClip);
		}
	}

	public void OnDrawGizmos(){
		Gizmos.color = Color.magenta;

		foreach(Vector3 particlePositionOffset in particlePositionOffsets){
			Gizmos.DrawSphere(transform.TransformPoint(particlePositionOffset), 0.5f);
		}
	}

}
