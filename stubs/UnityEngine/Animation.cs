// Stands in for Unity's engine (part: legacy Animation; clips play for their length in scaled time).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	/// <summary>A clip of animation; a blank one lasts one second.</summary>
	public class AnimationClip : Object
	{
		/// <summary>Settable here (Unity's comes from the clip's curves).</summary>
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
	}

	/// <summary>The playing state of one clip in an Animation.</summary>
	public class AnimationState
	{
		internal bool queued;

		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; } = 1f;
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }

		public float length
		{
			get { return clip.length; }
		}

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}
	}

	/// <summary>Legacy animation player: keeps its clips; a playing clip advances each frame until its length (or loops).</summary>
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();

		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public bool isPlaying
		{
			get { return states.Exists(s => s.enabled); }
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public int GetClipCount()
		{
			return states.Count;
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s = this[name];
			return s != null ? s.clip : null;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			AnimationState s = new AnimationState();
			s.clip = clip;
			s.name = newName;
			s.wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode;
			states.Add(s);
		}

		public void RemoveClip(string clipName)
		{
			states.RemoveAll(s => s.name == clipName);
		}

		public bool Play()
		{
			if (clip == null)
				return false;
			if (this[clip.name] == null)
				AddClip(clip, clip.name);
			return Play(clip.name);
		}

		/// <summary>
		/// The mode argument is ignored, so this plays the default clip and stops only states on
		/// its own layer, while Unity's Play(PlayMode) applies the given mode, StopAll included.
		/// </summary>
		public bool Play(PlayMode mode)
		{
			return Play();
		}

		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState s = this[animation];
			if (s == null)
				return false;
			foreach (AnimationState other in states)
				if (other != s && (mode == PlayMode.StopAll || other.layer == s.layer))
				{
					other.enabled = false;
					other.queued = false;
					other.time = 0f;
				}
			if (!s.enabled)
				s.time = 0f;
			s.enabled = true;
			s.queued = false;
			return true;
		}

		/// <summary>
		/// fadeLength is ignored and the switch happens at once in this stub, whereas Unity blends
		/// the weights over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
		{
			Play(animation, mode);
		}

		public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState s = this[animation];
			if (s == null)
				return null;
			if (queue == QueueMode.PlayNow || !isPlaying)
				Play(animation, mode);
			else
				s.queued = true;
			// Returns the clip's own state, flagged as queued, while Unity's PlayQueued makes and
			// returns a separate queued copy of that state.
			return s;
		}

		public void Stop()
		{
			foreach (AnimationState s in states)
			{
				s.enabled = false;
				s.queued = false;
				s.time = 0f;
			}
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		public void Rewind()
		{
			foreach (AnimationState s in states)
				s.time = 0f;
		}

		public IEnumerator GetEnumerator()
		{
			return states.ToArray().GetEnumerator();
		}

		/// <summary>Plays the default clip when its object becomes live, if playAutomatically.</summary>
		internal override void Activate()
		{
			if (playAutomatically && clip != null && !isPlaying)
				Play();
		}

		/// <summary>One frame: moves the playing states on; starts a queued one when the rest end.</summary>
		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled)
					continue;
				s.time += deltaTime * s.speed;
				WrapMode mode = s.wrapMode;
				if ((mode == WrapMode.Default || mode == WrapMode.Once) && (s.time >= s.length || s.time < 0f))
				{
					s.enabled = false;
					s.time = 0f;
				}
			}
			if (!isPlaying)
			{
				AnimationState next = states.Find(s => s.queued);
				if (next != null)
					Play(next.name);
			}
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			Animation a = (Animation)source;
			enabledValue = a.enabledValue;
			clip = a.clip;
			playAutomatically = a.playAutomatically;
			wrapMode = a.wrapMode;
			foreach (AnimationState s in a.states)
			{
				AddClip(s.clip, s.name);
				this[s.name].speed = s.speed;
				this[s.name].wrapMode = s.wrapMode;
			}
		}
	}
}
