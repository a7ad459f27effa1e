using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads prefabs from Resources by path once and instantiates them.
/// </summary>
public class GameObjectDatabase
{
	public static readonly GameObjectDatabase instance = new GameObjectDatabase();

	private Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	/// <summary>
	/// The prefab at that path, or null when there is none.
	/// </summary>
	public GameObject GetGameObject(string path)
	{
		GameObject prefab;
		if(!this.prefabs.TryGetValue(path, out prefab) || prefab == null)
		{
			prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
			this.prefabs[path] = prefab;
		}
		return prefab;
	}

	public GameObject InstantiateGameObject(string path)
	{
		return this.InstantiateGameObject(path, null);
	}

	/// <summary>
	/// A new instance of the prefab under the parent, keeping the prefab's local placement; null
	/// when there is no such prefab.
	/// </summary>
	public GameObject InstantiateGameObject(string path, Transform parent)
	{
		GameObject prefab = this.GetGameObject(path);
		if(prefab == null)
		{
			return null;
		}
		GameObject gameObject = (GameObject)Object.Instantiate(prefab);
		gameObject.name = prefab.name;
		if(parent != null)
		{
			gameObject.transform.parent = parent;
			gameObject.transform.localPosition = prefab.transform.localPosition;
			gameObject.transform.localRotation = prefab.transform.localRotation;
			gameObject.transform.localScale = prefab.transform.localScale;
		}
		return gameObject;
	}
}
