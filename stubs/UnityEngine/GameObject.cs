// Stands in for Unity's engine (part: GameObject).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A scene object: a transform, components, active state, tag and layer.</summary>
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool assetFlag;
		internal bool inConstruction;
		Transform transformRef;

		/// <summary>
		/// Any string can be assigned here, whereas Unity throws when a tag that is not defined in
		/// its tag manager is assigned.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is kept here, while Unity accepts only layers 0 to 31 and logs an error for any
		/// other value.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			EngineHost.gameObjects.Add(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type type in components)
				AddComponent(type);
		}

		internal GameObject(string name, bool inConstruction) : this(name)
		{
			this.inConstruction = inConstruction;
		}

		public Transform transform
		{
			get { return transformRef; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return activeSelfValue; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transformRef.parent;
				return activeSelfValue && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		/// <summary>True when it or a parent is a registered prefab asset (not in the scene).</summary>
		internal bool isAsset
		{
			get
			{
				for (Transform t = transformRef; t != null; t = t.parent)
					if (t.gameObject.assetFlag)
						return true;
				return false;
			}
		}

		/// <summary>In the scene, active in hierarchy and not destroyed: its behaviours get callbacks.</summary>
		internal bool isLive
		{
			get { return !destroyed && !inConstruction && activeInHierarchy && !isAsset; }
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
				return;
			ChangeHierarchy(() => activeSelfValue = value);
		}

		/// <summary>Applies a change, then calls OnEnable/OnDisable where the subtree's liveness changed.</summary>
		internal void ChangeHierarchy(Action change)
		{
			List<KeyValuePair<GameObject, bool>> before = new List<KeyValuePair<GameObject, bool>>();
			transformRef.ForEachInHierarchy(t => before.Add(new KeyValuePair<GameObject, bool>(t.gameObject, t.gameObject.isLive)));
			change();
			foreach (KeyValuePair<GameObject, bool> pair in before)
			{
				GameObject go = pair.Key;
				bool live = go.isLive;
				if (live == pair.Value)
					continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c.destroyed)
						continue;
					if (live && go.isLive)
						c.Activate();
					else if (!live)
						c.Deactivate();
				}
			}
		}

		/// <summary>Activates (Awake/OnEnable for behaviours) every component of the live part of this hierarchy.</summary>
		internal void RunActivation()
		{
			List<GameObject> all = new List<GameObject>();
			transformRef.ForEachInHierarchy(t => all.Add(t.gameObject));
			foreach (GameObject go in all)
				foreach (Component c in go.components.ToArray())
					if (!c.destroyed && go.isLive)
						c.Activate();
		}

		internal void Attach(Component c)
		{
			c.gameObjectRef = this;
			components.Add(c);
			if (c is Transform)
				transformRef = (Transform)c;
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			if (isLive)
				c.Activate();
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (!c.destroyed && c.GetType().Name == type)
					return c;
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> result = new List<Component>();
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					result.Add(c);
			return result.ToArray();
		}

		public T[] GetComponents<T>()
		{
			return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive = false)
		{
			Component[] found = GetComponentsInChildren(type, includeInactive);
			return found.Length > 0 ? found[0] : null;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> result = new List<Component>();
			transformRef.ForEachInHierarchy(t =>
			{
				if (includeInactive || t.gameObject.activeInHierarchy)
					result.AddRange(t.gameObject.GetComponents(type));
			});
			return result.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transformRef; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy)
					continue;
				Component c = t.gameObject.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Messages.Send(this, methodName, value, options, Messages.Direction.Self);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Messages.Send(this, methodName, value, options, Messages.Direction.Upwards);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options)
		{
			SendMessageUpwards(methodName, null, options);
		}

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Messages.Send(this, methodName, parameter, options, Messages.Direction.Broadcast);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			BroadcastMessage(methodName, null, options);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>The active scene object of that name, or of that path ("a/b", "/root/child").</summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject go in EngineHost.gameObjects.ToArray())
				{
					if (!go.isLive || go.transform.parent != null || go.name != parts[0])
						continue;
					Transform found = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
					if (found != null && found.gameObject.activeInHierarchy)
						return found.gameObject;
				}
				return null;
			}
			foreach (GameObject go in EngineHost.gameObjects.ToArray())
				if (go.isLive && go.name == name)
					return go;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An unknown tag just yields an empty array here, whereas Unity's
			// FindGameObjectsWithTag throws for a tag that is not defined.
			List<GameObject> result = new List<GameObject>();
			foreach (GameObject go in EngineHost.gameObjects)
				if (go.isLive && go.tag == tag)
					result.Add(go);
			return result.ToArray();
		}

		internal override void DestroyNow()
		{
			List<GameObject> all = new List<GameObject>();
			transformRef.ForEachInHierarchy(t => all.Add(t.gameObject));
			bool callbacks = !isAsset;
			foreach (GameObject go in all)
				foreach (Component c in go.components.ToArray())
					if (callbacks)
						c.Deactivate();
			foreach (GameObject go in all)
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && callbacks && mb.awoken && !mb.destroyed)
						mb.CallMessage("OnDestroy");
				}
			foreach (GameObject go in all)
				foreach (Component c in go.components)
					c.destroyed = true;
			transformRef.SetParentRaw(null);
			foreach (GameObject go in all)
			{
				go.destroyed = true;
				EngineHost.gameObjects.Remove(go);
			}
		}
	}
}
