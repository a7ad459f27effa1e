// Stands in for iTween: a small working replacement (MoveTo, ScaleTo, ScaleFrom, AudioTo, AudioFrom, Stop).
using System;
using System.Collections;
using UnityEngine;

/// <summary>One running tween, a component on the object it changes; it removes itself when done and then sends oncomplete.</summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutQuad,
		easeInQuart,
		easeOutQuart,
		easeInExpo,
		easeOutExpo,
		easeOutBack,
		easeOutElastic
	}

	enum Kind
	{
		Move,
		Scale,
		Audio
	}

	Kind kind;
	bool from;
	Hashtable args;
	float time;
	float delay;
	EaseType easeType;
	bool ignoreTimeScale;
	bool isLocal;
	AudioSource audioSource;
	bool started;
	float elapsed;
	Vector3 startValue;
	Vector3 endValue;

	/// <summary>Pairs of key and value into the table the tweens take.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>To "position" or "x"/"y"/"z"; world space unless "islocal".</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move, false);
	}

	/// <summary>To "scale" or "x"/"y"/"z".</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale, false);
	}

	/// <summary>From "scale" or "x"/"y"/"z", set at once, back to the current scale.</summary>
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale, true);
	}

	/// <summary>The "audiosource" (else the target's) to "volume".</summary>
	public static void AudioTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Audio, false);
	}

	/// <summary>The "audiosource" (else the target's) from "volume", set at once, back to its current volume.</summary>
	public static void AudioFrom(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Audio, true);
	}

	/// <summary>Removes every tween on the target; none sends oncomplete.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
			Destroy(tween);
		}
	}

	static void Launch(GameObject target, Hashtable args, Kind kind, bool from)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = from;
		tween.args = args;
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		tween.ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		tween.audioSource = args["audiosource"] as AudioSource;
		if (tween.audioSource == null)
			tween.audioSource = target.GetComponent<AudioSource>();
		if (tween.delay <= 0f)
			tween.Begin();
	}

	/// <summary>Takes the current value and the target one (swapped for a from-tween, whose start is applied at once).</summary>
	void Begin()
	{
		started = true;
		Vector3 current = Current();
		Vector3 target = current;
		string vectorKey = kind == Kind.Move ? "position" : "scale";
		if (kind == Kind.Audio)
		{
			if (args.Contains("volume"))
				target.x = Convert.ToSingle(args["volume"]);
		}
		else if (args.Contains(vectorKey))
			target = (Vector3)args[vectorKey];
		else
		{
			if (args.Contains("x"))
				target.x = Convert.ToSingle(args["x"]);
			if (args.Contains("y"))
				target.y = Convert.ToSingle(args["y"]);
			if (args.Contains("z"))
				target.z = Convert.ToSingle(args["z"]);
		}
		startValue = from ? target : current;
		endValue = from ? current : target;
		if (from)
			Apply(startValue);
	}

	void Update()
	{
		float deltaTime = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!started)
		{
			delay -= deltaTime;
			if (delay > 0f)
				return;
			Begin();
		}
		elapsed += deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(startValue + (endValue - startValue) * Ease(t));
		if (t < 1f)
			return;
		enabled = false;
		Destroy(this);
		if (args.Contains("oncomplete"))
		{
			GameObject receiver = args["oncompletetarget"] as GameObject;
			if (receiver == null)
				receiver = gameObject;
			receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>The changed value; for audio, the volume in x.</summary>
	Vector3 Current()
	{
		switch (kind)
		{
			case Kind.Move:
				return isLocal ? transform.localPosition : transform.position;
			case Kind.Scale:
				return transform.localScale;
			default:
				return audioSource != null ? new Vector3(audioSource.volume, 0f, 0f) : Vector3.zero;
		}
	}

	void Apply(Vector3 value)
	{
		switch (kind)
		{
			case Kind.Move:
				if (isLocal)
					transform.localPosition = value;
				else
					transform.position = value;
				break;
			case Kind.Scale:
				transform.localScale = value;
				break;
			default:
				if (audioSource != null)
					audioSource.volume = value.x;
				break;
		}
	}

	/// <summary>Robert Penner's easing curves, 0 at t = 0 and 1 at t = 1.</summary>
	float Ease(float t)
	{
		switch (easeType)
		{
			case EaseType.easeOutQuad:
				return -t * (t - 2f);
			case EaseType.easeInQuart:
				return t * t * t * t;
			case EaseType.easeOutQuart:
				return 1f - (1f - t) * (1f - t) * (1f - t) * (1f - t);
			case EaseType.easeInExpo:
				return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case EaseType.easeOutExpo:
				return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			case EaseType.easeOutBack:
				t -= 1f;
				return t * t * (2.70158f * t + 1.70158f) + 1f;
			case EaseType.easeOutElastic:
				if (t <= 0f || t >= 1f)
					return t <= 0f ? 0f : 1f;
				return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * (2f * Mathf.PI) / 0.3f) + 1f;
			default:
				return t;
		}
	}
}
