/*
 * Fades fadeOutAudioSource linearly to zero over duration, then stops it, destroys the AudioSource
 * if asked, and finally removes this component.
 */
using UnityEngine;

public class AudioFadeOut : MonoBehaviour {

	public AudioSource fadeOutAudioSource;
	public bool destroyAudioSourceOnComplete = true;
	public float duration = 1;
	
	public void Start(){
		iTween.AudioTo(gameObject, iTween.Hash("audiosource", fadeOutAudioSource, "volume", 0f, "time",duration, "easetype",iTween.EaseType.linear, "oncomplete","OnComplete") );
	}

	private void OnComplete(){
		fadeOutAudioSource.Stop();

		if(destroyAudioSourceOnComplete){
			Destroy(fadeOutAudioSource);
		}

		Destroy(this);
	}

}
