// Stands in for Unity's engine (part: MonoBehaviour and its lifecycle).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>A script: Awake, OnEnable, OnApplicationPause(false) as it starts, Start, Update, LateUpdate, OnDisable, OnDestroy found by name; coroutines.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool enableCalled;

		public override bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value)
					return;
				enabledValue = value;
				if (!awoken || !gameObject.isLive)
					return;
				if (value && !enableCalled)
				{
					enableCalled = true;
					CallMessage("OnEnable");
				}
				else if (!value && enableCalled)
				{
					enableCalled = false;
					CallMessage("OnDisable");
				}
			}
		}

		/// <summary>The object became live: Awake once, then OnEnable if enabled.</summary>
		internal override void Activate()
		{
			if (!awoken)
			{
				awoken = true;
				CallMessage("Awake");
				if (destroyed || !gameObject.isLive)
					return;
			}
			if (enabledValue && !enableCalled)
			{
				enableCalled = true;
				CallMessage("OnEnable");
			}
		}

		/// <summary>The object left the live scene: OnDisable, and its coroutines stop.</summary>
		internal override void Deactivate()
		{
			if (enableCalled)
			{
				enableCalled = false;
				CallMessage("OnDisable");
			}
			Coroutines.StopAll(this);
		}

		internal void CallMessage(string name)
		{
			Messages.Call(this, name, null, false);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (!gameObject.isLive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutines.Start(this, routine, methodName);
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			foreach (MethodInfo m in Messages.Find(GetType(), methodName))
				if (typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
				{
					object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
					return StartCoroutine((IEnumerator)m.Invoke(this, args), methodName);
				}
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}

		public void StopCoroutine(string methodName)
		{
			Coroutines.Stop(this, c => c.methodName == methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Coroutines.Stop(this, c => c.routine == routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Coroutines.Stop(this, c => c == routine);
		}

		public void StopAllCoroutines()
		{
			Coroutines.StopAll(this);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
