using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
	/// <summary>
	/// The player's music and sound choices, kept in Prefs. Music is what the audio sources of
	/// objects tagged "Music" play; other sounds go through PlaySound, PlaySoundOneShot or NGUI.
	/// </summary>
	public class AudioUtils
	{
		public const string MUSIC_TAG = "Music";

		private static bool IsMusicOn()
		{
			return Prefs.GetBool("music", true);
		}

		private static bool IsSoundOn()
		{
			return Prefs.GetBool("sound", true);
		}

		public static void SetMusic(bool on)
		{
			Prefs.SetValue("music", on);
			ApplySettings();
		}

		public static void SetSound(bool on)
		{
			Prefs.SetValue("sound", on);
			ApplySettings();
		}

		/// <summary>
		/// The audio sources of the objects tagged as music there are now.
		/// </summary>
		public static List<AudioSource> GetMusicSources()
		{
			List<AudioSource> audioSources = new List<AudioSource>();
			foreach(GameObject music in GameObject.FindGameObjectsWithTag(MUSIC_TAG))
			{
				audioSources.AddRange(music.GetComponents<AudioSource>());
			}
			return audioSources;
		}

		/// <summary>
		/// Mutes or unmutes the music sources there are now, and sets NGUI's sound volume.
		/// </summary>
		public static void ApplySettings()
		{
			bool musicOn = IsMusicOn();
			foreach(AudioSource audioSource in GetMusicSources())
			{
				audioSource.mute = !musicOn;
			}
			NGUITools.soundVolume = IsSoundOn() ? 1f : 0f;
		}

		/// <summary>
		/// The clip becomes the source's clip, played only while sound is on.
		/// </summary>
		public static void PlaySound(AudioSource audioSource, AudioClip clip)
		{
			audioSource.clip = clip;
			if(IsSoundOn())
			{
				audioSource.Play();
			}
		}

		public static void PlaySoundOneShot(AudioSource audioSource, AudioClip clip)
		{
			if(IsSoundOn())
			{
				audioSource.PlayOneShot(clip);
			}
		}
	}
}
