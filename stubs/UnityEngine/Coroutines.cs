// Stands in for Unity's engine (part: coroutines and yield instructions).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	/// <summary>A running coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitingFor;
		internal int resumeFrame;
		internal float resumeTime;

		internal Coroutine()
		{
		}
	}

	/// <summary>Waits the given seconds of scaled time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	/// <summary>Runs the coroutines: each resumes in the frame phase its yielded value asks for.</summary>
	internal static class Coroutines
	{
		internal static List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			co.methodName = methodName;
			running.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (co.done)
				return;
			if (!more)
			{
				Finish(co);
				return;
			}
			object current = co.routine.Current;
			co.waitingFor = current;
			if (current is WaitForSeconds)
				co.resumeTime = Time.time + ((WaitForSeconds)current).seconds;
			else if (current is IEnumerator && co.owner.gameObject.isLive)
				co.waitingFor = Start(co.owner, (IEnumerator)current, null);
			else if (!(current is Coroutine) && !(current is WWW) && !(current is WaitForEndOfFrame))
			{
				co.waitingFor = null;
				co.resumeFrame = Time.frameCount + 1;
			}
		}

		/// <summary>Ends the coroutine; those waiting on it resume at once.</summary>
		static void Finish(Coroutine co)
		{
			co.done = true;
			running.Remove(co);
			foreach (Coroutine waiting in running.ToArray())
				if (waiting.waitingFor == co && !waiting.done)
					Advance(waiting);
		}

		static bool IsReady(Coroutine co)
		{
			object w = co.waitingFor;
			if (w == null)
				return Time.frameCount >= co.resumeFrame;
			if (w is WaitForSeconds)
				return Time.time >= co.resumeTime;
			if (w is Coroutine)
				return ((Coroutine)w).done;
			if (w is WWW)
				return ((WWW)w).isDone;
			return false;
		}

		/// <summary>Resumes the ready ones: those waiting for the end of the frame, or all the others.</summary>
		internal static void Pump(bool endOfFrame)
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (co.done)
					continue;
				if (co.owner.destroyed || !co.owner.gameObject.isLive)
				{
					Stop(co);
					continue;
				}
				bool eof = co.waitingFor is WaitForEndOfFrame;
				if (eof ? endOfFrame : (!endOfFrame && IsReady(co)))
					Advance(co);
			}
		}

		static void Stop(Coroutine co)
		{
			co.done = true;
			running.Remove(co);
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine co in running.ToArray())
				if (co.owner == (object)owner && match(co))
					Stop(co);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			Stop(owner, c => true);
		}
	}
}
