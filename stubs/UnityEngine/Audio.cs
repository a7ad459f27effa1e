// Stands in for Unity's engine (part: audio; keeps values, plays no sound).
namespace UnityEngine
{
	/// <summary>A sound; a blank one lasts one second.</summary>
	public class AudioClip : Object
	{
		/// <summary>Settable here (Unity's comes from the sound data).</summary>
		public float length { get; set; } = 1f;
	}

	/// <summary>Keeps its settings; a played clip counts as playing for its length (unscaled time), forever when looping.</summary>
	public class AudioSource : Behaviour
	{
		bool playing;
		float startTime;

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool loop;
		public bool playOnAwake = true;

		public bool isPlaying
		{
			get
			{
				if (!playing)
					return false;
				if (loop || clip == null)
					return true;
				return Time.realtimeSinceStartup - startTime < clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f);
			}
		}

		public void Play()
		{
			playing = clip != null;
			startTime = Time.realtimeSinceStartup;
		}

		public void Stop()
		{
			playing = false;
		}

		public void Pause()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
