// Stands in for Unity's engine (part: the host's side, which is not Unity's API).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>The host's part (not Unity's API): plays the engine's player loop for host/ and the tests.</summary>
	public static class EngineHost
	{
		/// <summary>Where Resources.Load finds text assets.</summary>
		public static string resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		/// <summary>Every Debug.Log* message, in order.</summary>
		public static List<string> log = new List<string>();
		/// <summary>URLs given to Application.OpenURL, in order.</summary>
		public static List<string> openedUrls = new List<string>();
		/// <summary>Whether Application.Quit was called.</summary>
		public static bool quitCalled;

		internal static List<GameObject> gameObjects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static List<KeyValuePair<string, Func<string, WWWForm, string>>> servers = new List<KeyValuePair<string, Func<string, WWWForm, string>>>();

		/// <summary>
		/// Starts afresh: every object goes (no callbacks); registered prefabs, servers, input, the log, opened
		/// URLs and the Quit flag are cleared; time is back to 0 (1/30 s frames), the screen 960x640, the
		/// language English; PlayerPrefs load from the new data folder; Random is reseeded.
		/// </summary>
		public static void Reset(string persistentDataPath)
		{
			Directory.CreateDirectory(persistentDataPath);
			foreach (GameObject go in gameObjects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			gameObjects.Clear();
			pendingDestroys.Clear();
			Coroutines.running.Clear();
			foreach (Object asset in Resources.loaded.Values)
				asset.destroyed = true;
			Resources.loaded.Clear();
			servers.Clear();
			openedUrls.Clear();
			log.Clear();
			quitCalled = false;
			Input.Reset();
			Time.Reset();
			Screen.width = 960;
			Screen.height = 640;
			Application.systemLanguage = SystemLanguage.English;
			Random.InitState(0);
			Application.persistentDataPathValue = persistentDataPath;
			PlayerPrefs.Load();
		}

		/// <summary>Runs frames: Start, Update, coroutines, animations, LateUpdate, end-of-frame coroutines, due Destroys.</summary>
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				Time.Advance();
				Input.BeginFrame();
				foreach (MonoBehaviour mb in LiveBehaviours())
					if (!mb.started && IsRunning(mb))
					{
						mb.started = true;
						Messages.Call(mb, "OnApplicationPause", false, true);
						mb.CallMessage("Start");
					}
				foreach (MonoBehaviour mb in LiveBehaviours())
					if (mb.started && IsRunning(mb))
						mb.CallMessage("Update");
				Coroutines.Pump(false);
				foreach (GameObject go in gameObjects.ToArray())
					if (go.isLive)
						foreach (Animation a in go.GetComponents<Animation>())
							if (a.enabled)
								a.Advance(Time.deltaTime);
				foreach (MonoBehaviour mb in LiveBehaviours())
					if (mb.started && IsRunning(mb))
						mb.CallMessage("LateUpdate");
				Coroutines.Pump(true);
				foreach (KeyValuePair<Object, float> pending in pendingDestroys.ToArray())
					if (pending.Value <= Time.time)
					{
						pendingDestroys.Remove(pending);
						Object.DestroyImmediate(pending.Key);
					}
			}
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> result = new List<MonoBehaviour>();
			foreach (GameObject go in gameObjects.ToArray())
				if (go.isLive)
					foreach (Component c in go.components)
						if (c is MonoBehaviour)
							result.Add((MonoBehaviour)c);
			return result;
		}

		static bool IsRunning(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.isLive;
		}

		/// <summary>Makes the object (and its whole hierarchy, now and later) the asset Resources.Load gives for the path.</summary>
		public static void RegisterPrefab(string path, GameObject prefab)
		{
			foreach (Component c in prefab.GetComponentsInChildren<MonoBehaviour>(true))
				Coroutines.StopAll((MonoBehaviour)c);
			prefab.assetFlag = true;
			Resources.loaded[Resources.Key(path)] = prefab;
		}

		/// <summary>Requests (WWW) to URLs starting with the prefix go to the server: it gets the URL and the form (or null), and answers the response text, or null for an error.</summary>
		public static void RegisterServer(string urlPrefix, Func<string, WWWForm, string> server)
		{
			servers.Add(new KeyValuePair<string, Func<string, WWWForm, string>>(urlPrefix, server));
		}

		internal static Func<string, WWWForm, string> FindServer(string url)
		{
			KeyValuePair<string, Func<string, WWWForm, string>> best = default(KeyValuePair<string, Func<string, WWWForm, string>>);
			foreach (KeyValuePair<string, Func<string, WWWForm, string>> pair in servers)
				if (url.StartsWith(pair.Key, StringComparison.OrdinalIgnoreCase) && (best.Key == null || pair.Key.Length > best.Key.Length))
					best = pair;
			return best.Value;
		}

		/// <summary>The key is down (and held) during the next frame, up the frame after.</summary>
		public static void PressKey(KeyCode key)
		{
			Input.pendingKeys.Add(key);
		}

		/// <summary>Input.touches from the next frame on, until changed; the first touch is also the mouse.</summary>
		public static void SetTouches(params Touch[] touches)
		{
			Input.touchesValue = (Touch[])touches.Clone();
			if (touches.Length > 0)
				Input.mousePosition = touches[0].position;
		}

		public static void SetAcceleration(Vector3 acceleration)
		{
			Input.acceleration = acceleration;
		}

		public static void SetScreenSize(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void SetSystemLanguage(SystemLanguage language)
		{
			Application.systemLanguage = language;
		}

		/// <summary>Seconds per frame (1/30 by default).</summary>
		public static float frameTime
		{
			get { return Time.frameStep; }
			set { Time.frameStep = value; }
		}

		/// <summary>Sends OnApplicationPause(paused) to every live behaviour.</summary>
		public static void PauseApplication(bool paused)
		{
			foreach (MonoBehaviour mb in LiveBehaviours())
				if (!mb.destroyed)
					Messages.Call(mb, "OnApplicationPause", paused, true);
		}
	}
}
