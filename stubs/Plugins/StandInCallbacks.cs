// Stand-in plumbing, part of no SDK: the service stand-ins answer on the next frame, as native plugins do through UnitySendMessage.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Runs the service stand-ins' queued answers in its next Update; its object is made on demand.</summary>
internal class StandInCallbacks : MonoBehaviour
{
	static StandInCallbacks host;
	static List<Action> queue = new List<Action>();

	/// <summary>Queues an answer for the next frame; answers left from before an engine reset are dropped with their host.</summary>
	public static void Enqueue(Action answer)
	{
		if (host == null)
		{
			queue.Clear();
			GameObject go = new GameObject("StandInCallbacks");
			DontDestroyOnLoad(go);
			host = go.AddComponent<StandInCallbacks>();
		}
		queue.Add(answer);
	}

	void Update()
	{
		List<Action> answers = new List<Action>(queue);
		queue.Clear();
		foreach (Action answer in answers)
			answer();
	}
}
