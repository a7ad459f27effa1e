// Stands in for NGUI's NGUITools (the helpers the game calls).
using UnityEngine;

public static class NGUITools
{
	/// <summary>Volume of the UI sounds, kept in PlayerPrefs as "Sound".</summary>
	public static float soundVolume
	{
		get { return PlayerPrefs.GetFloat("Sound", 1f); }
		set { PlayerPrefs.SetFloat("Sound", value); }
	}

	/// <summary>The component on the object or its nearest parent that has one.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
			return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T component = t.GetComponent<T>();
			if (component != null)
				return component;
		}
		return null;
	}

	/// <summary>The first active camera that draws the layer.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int layerMask = 1 << layer;
		foreach (Camera camera in Object.FindObjectsOfType<Camera>())
		{
			if ((camera.cullingMask & layerMask) != 0)
				return camera;
		}
		return null;
	}

	public static AudioSource PlaySound(AudioClip clip)
	{
		return PlaySound(clip, 1f);
	}

	/// <summary>Plays the clip once on the audio listener's source, at volume × soundVolume; null without a clip, a listener or volume.</summary>
	public static AudioSource PlaySound(AudioClip clip, float volume)
	{
		volume *= soundVolume;
		AudioListener listener = Object.FindObjectOfType<AudioListener>();
		if (clip == null || volume <= 0.01f || listener == null || !listener.enabled)
			return null;
		AudioSource source = listener.GetComponent<AudioSource>();
		if (source == null)
			source = listener.gameObject.AddComponent<AudioSource>();
		source.PlayOneShot(clip, volume);
		return source;
	}
}
