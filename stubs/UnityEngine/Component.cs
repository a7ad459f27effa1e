// Stands in for Unity's engine (part: Component, Behaviour and messages).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Something attached to a game object.</summary>
	public class Component : Object
	{
		internal GameObject gameObjectRef;

		public GameObject gameObject
		{
			get { return gameObjectRef; }
		}

		public Transform transform
		{
			get { return gameObjectRef.transform; }
		}

		public override string name
		{
			get { return gameObjectRef.name; }
			set { gameObjectRef.name = value; }
		}

		public string tag
		{
			get { return gameObjectRef.tag; }
			set { gameObjectRef.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			// A tag that is not defined just compares unequal in this stub, unlike Unity, which
			// reports an error for an undefined tag.
			return gameObjectRef.tag == tag;
		}

		public Component GetComponent(Type type) { return gameObjectRef.GetComponent(type); }
		public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObjectRef.GetComponent(type); }
		public Component[] GetComponents(Type type) { return gameObjectRef.GetComponents(type); }
		public T[] GetComponents<T>() { return gameObjectRef.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type, bool includeInactive = false) { return gameObjectRef.GetComponentInChildren(type, includeInactive); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObjectRef.GetComponentInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return gameObjectRef.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObjectRef.GetComponentsInChildren<T>(includeInactive); }
		public Component GetComponentInParent(Type type) { return gameObjectRef.GetComponentInParent(type); }
		public T GetComponentInParent<T>() { return gameObjectRef.GetComponentInParent<T>(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObjectRef.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObjectRef.SendMessage(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObjectRef.SendMessageUpwards(methodName, value, options); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { gameObjectRef.SendMessageUpwards(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObjectRef.BroadcastMessage(methodName, parameter, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObjectRef.BroadcastMessage(methodName, null, options); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>Its object became live (in the scene and active).</summary>
		internal virtual void Activate()
		{
		}

		/// <summary>Its object stopped being live, or it is destroyed.</summary>
		internal virtual void Deactivate()
		{
		}

		/// <summary>For Instantiate: copies the source's fields (those below the engine's base classes), remapped into the clone.</summary>
		internal virtual void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			// Every instance field declared below these base types is copied, private and
			// unserializable ones included, skipping only NonSerialized and delegate fields;
			// Unity's Instantiate copies only serialized fields, so private state without
			// SerializeField carries over here but not in Unity.
			for (Type type = GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(field.FieldType))
						continue;
					field.SetValue(this, RemapValue(field.GetValue(source), map));
				}
		}

		internal override void DestroyNow()
		{
			if (this is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			MonoBehaviour mb = this as MonoBehaviour;
			if (!gameObjectRef.isAsset)
			{
				Deactivate();
				if (mb != null && mb.awoken)
					mb.CallMessage("OnDestroy");
			}
			gameObjectRef.components.Remove(this);
			destroyed = true;
		}
	}

	/// <summary>A component that can be enabled and disabled.</summary>
	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		public virtual bool enabled
		{
			get { return enabledValue; }
			set { enabledValue = value; }
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			base.CopyFrom(source, map);
			enabledValue = ((Behaviour)source).enabledValue;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	/// <summary>Finds and calls methods by name, whatever their access, as the engine does for messages and callbacks.</summary>
	internal static class Messages
	{
		internal enum Direction { Self, Upwards, Broadcast }

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

		/// <summary>Methods of that name on the type and its bases (most derived first), with at most one parameter.</summary>
		internal static MethodInfo[] Find(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo[] found;
			if (cache.TryGetValue(key, out found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
						list.Add(m);
			found = list.ToArray();
			cache[key] = found;
			return found;
		}

		/// <summary>Calls the method on the behaviour; true if it had one. A method returning IEnumerator runs as a coroutine.</summary>
		internal static bool Call(MonoBehaviour target, string name, object value, bool hasValue)
		{
			MethodInfo[] methods = Find(target.GetType(), name);
			MethodInfo chosen = null;
			object[] args = null;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
				{
					chosen = m;
					args = new object[] { value };
					break;
				}
				if (ps.Length == 0 && chosen == null)
					chosen = m;
			}
			if (chosen == null)
				return false;
			try
			{
				object result = chosen.Invoke(target, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null)
					target.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		internal static void Send(GameObject go, string name, object value, SendMessageOptions options, Direction direction)
		{
			List<GameObject> targets = new List<GameObject>();
			if (direction == Direction.Broadcast)
				go.transform.ForEachInHierarchy(t => targets.Add(t.gameObject));
			else if (direction == Direction.Upwards)
				for (Transform t = go.transform; t != null; t = t.parent)
					targets.Add(t.gameObject);
			else
				targets.Add(go);
			bool received = false;
			foreach (GameObject target in targets)
			{
				if (target.destroyed || !target.activeInHierarchy)
					continue;
				foreach (Component c in target.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && Call(mb, name, value, true))
						received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
	}
}
