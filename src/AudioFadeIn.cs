/*
 * Raises fadeInAudioSource's volume from zero to its current level over duration with iTween, then
 * removes this component.
 */
using UnityEngine;

public class AudioFadeIn : MonoBehaviour {

	public AudioSource fadeInAudioSource;
	public float duration = 1;

	public void Start(){
		iTween.AudioFrom(gameObject, iTween.Hash("audiosource", fadeInAudioSource, "volume", 0f, "time",duration, "easetype",iTween.EaseType.easeInExpo, "oncomplete","OnComplete") );
	}

	private void OnComplete(){
		Destroy (this);
	}
}
