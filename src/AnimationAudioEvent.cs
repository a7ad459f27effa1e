/*
 * Plays the audioClips entry at a caller-given index on this GameObject.
 */
using UnityEngine;

public class AnimationAudioEvent : MonoBehaviour {

	public AudioClip[] audioClips;

	public void PlayAudioClip(int index){
		Utils.GameObjectUtils.PlayAudio(gameObject, audioClips[index] );
	}
}
