// Stands in for Unity's engine (part: Resources and TextAsset).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>A text file of the Resources folder.</summary>
	public class TextAsset : Object
	{
		internal byte[] data = new byte[0];

		public string text
		{
			get { return System.Text.Encoding.UTF8.GetString(data); }
		}

		public byte[] bytes
		{
			get { return data; }
		}
	}

	/// <summary>
	/// Loads by path without extension, case-insensitive: a registered prefab, a text file of
	/// EngineHost.resourcesPath, else (art is not written) a blank placeholder of the asked type.
	/// </summary>
	public static class Resources
	{
		internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static Dictionary<string, string> files;
		static string indexedPath;

		internal static string Key(string path)
		{
			return path.Replace('\\', '/').Trim('/').ToLowerInvariant();
		}

		static string FindFile(string key)
		{
			if (files == null || indexedPath != EngineHost.resourcesPath)
			{
				files = new Dictionary<string, string>();
				indexedPath = EngineHost.resourcesPath;
				if (Directory.Exists(indexedPath))
					foreach (string file in Directory.GetFiles(indexedPath, "*", SearchOption.AllDirectories))
					{
						string relative = Path.GetRelativePath(indexedPath, file);
						string k = Key(Path.Combine(Path.GetDirectoryName(relative), Path.GetFileNameWithoutExtension(relative)));
						if (!files.ContainsKey(k))
							files[k] = file;
					}
			}
			string found;
			return files.TryGetValue(key, out found) ? found : null;
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = Key(path);
			Object asset;
			if (loaded.TryGetValue(key, out asset) && asset != null)
			{
				if (systemTypeInstance.IsInstanceOfType(asset))
					return asset;
				if (asset is GameObject && typeof(Component).IsAssignableFrom(systemTypeInstance))
					return ((GameObject)asset).GetComponent(systemTypeInstance);
			}
			string file = FindFile(key);
			if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				TextAsset text = new TextAsset();
				text.name = Path.GetFileNameWithoutExtension(file);
				text.data = File.ReadAllBytes(file);
				loaded[key] = text;
				return text;
			}
			// Where no asset or file matches, this stub makes a blank object of the asked type and
			// caches it under the key, unlike Unity, whose Load gives null.
			if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance.IsAbstract)
				return null;
			Type type = systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance;
			Object placeholder = CreatePlaceholder(type, path.Substring(path.LastIndexOf('/') + 1));
			if (placeholder != null)
				loaded[key] = placeholder;
			return placeholder;
		}

		static Object CreatePlaceholder(Type type, string name)
		{
			if (type == typeof(GameObject))
			{
				GameObject go = new GameObject(name);
				go.assetFlag = true;
				return go;
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(name);
				go.assetFlag = true;
				return go.AddComponent(type);
			}
			if (type == typeof(Texture2D) || type == typeof(Texture))
				return new Texture2D(2, 2) { name = name };
			if (!typeof(Object).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
				return null;
			Object o = (Object)Activator.CreateInstance(type);
			o.name = name;
			return o;
		}
	}
}
