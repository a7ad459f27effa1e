using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
	public class GameObjectUtils
	{
		/// <summary>
		/// A new instance of the prefab under the parent, keeping the prefab's local placement.
		/// </summary>
		public static GameObject InstantiateGameObject(GameObject prefab, Transform parent)
		{
			GameObject gameObject = (GameObject)Object.Instantiate(prefab);
			AttachGameObjectToParent(gameObject.transform, parent, true);
			return gameObject;
		}

		/// <summary>
		/// A new instance of the prefab at that path under the parent; null when there is no such
		/// prefab.
		/// </summary>
		public static GameObject InstantiateGameObject(string path, Transform parent)
		{
			return GameObjectDatabase.instance.InstantiateGameObject(path, parent);
		}

		/// <summary>
		/// The first T found going up from the object through its parents, or null.
		/// </summary>
		public static T FindComponentInSelfAndParent<T>(GameObject gameObject) where T : Component
		{
			for(Transform transform = gameObject.transform; transform != null; transform = transform.parent)
			{
				T component = transform.GetComponent<T>();
				if(component != null)
				{
					return component;
				}
			}
			return null;
		}

		/// <summary>
		/// With keepLocalTransform the child keeps its local position, rotation and scale under the
		/// new parent, else its place in the world.
		/// </summary>
		public static void AttachGameObjectToParent(Transform child, Transform parent, bool keepLocalTransform)
		{
			Vector3 localPosition = child.localPosition;
			Quaternion localRotation = child.localRotation;
			Vector3 localScale = child.localScale;
			child.parent = parent;
			if(keepLocalTransform)
			{
				child.localPosition = localPosition;
				child.localRotation = localRotation;
				child.localScale = localScale;
			}
		}

		/// <summary>
		/// The children go at the end of the frame.
		/// </summary>
		public static void DestroyAllChildren(Transform transform)
		{
			foreach(Transform child in transform)
			{
				Object.Destroy(child.gameObject);
			}
		}

		/// <summary>
		/// The first descendant with that name, inactive ones included, or null.
		/// </summary>
		public static GameObject FindChildWithName(GameObject gameObject, string name)
		{
			foreach(Transform child in gameObject.transform)
			{
				if(child.name == name)
				{
					return child.gameObject;
				}
				GameObject found = FindChildWithName(child.gameObject, name);
				if(found != null)
				{
					return found;
				}
			}
			return null;
		}

		public static GameObject[] FindChildrenWithName(GameObject gameObject, string name, TransformSearchType searchType = TransformSearchType.SelfAndDescendants)
		{
			return FindChildrenListWithName(gameObject, name, searchType).ToArray();
		}

		/// <summary>
		/// Every object with that name, inactive ones included, parents before their children.
		/// </summary>
		public static List<GameObject> FindChildrenListWithName(GameObject gameObject, string name, TransformSearchType searchType = TransformSearchType.SelfAndDescendants)
		{
			List<GameObject> result = new List<GameObject>();
			if(searchType == TransformSearchType.SelfAndDescendants && gameObject.name == name)
			{
				result.Add(gameObject);
			}
			AddDescendantsWithName(gameObject.transform, name, result);
			return result;
		}

		private static void AddDescendantsWithName(Transform transform, string name, List<GameObject> result)
		{
			foreach(Transform child in transform)
			{
				if(child.name == name)
				{
					result.Add(child.gameObject);
				}
				AddDescendantsWithName(child, name, result);
			}
		}

		/// <summary>
		/// Plays the clip once on the object's audio source, adding one when it has none.
		/// </summary>
		public static void PlayAudio(GameObject gameObject, AudioClip clip)
		{
			AudioSource audioSource = gameObject.GetComponent<AudioSource>();
			if(audioSource == null)
			{
				audioSource = gameObject.AddComponent<AudioSource>();
			}
			AudioUtils.PlaySoundOneShot(audioSource, clip);
		}

		/// <summary>
		/// Lays the objects out from the origin, spacing apart: along z, a new line along x after
		/// every columns objects (0: one line), or in that many rows.
		/// </summary>
		public static void PositionInGrid(GameObject[] gameObjects, Vector3 origin, int columns, int rows, float spacing)
		{
			int perLine = columns > 0 ? columns : (rows > 0 ? (gameObjects.Length + rows - 1) / rows : gameObjects.Length);
			for(int i = 0; i < gameObjects.Length; i++)
			{
				gameObjects[i].transform.position = origin + new Vector3((i / perLine) * spacing, 0, (i % perLine) * spacing);
			}
		}

		/// <summary>
		/// Back to the pool that made it, else destroyed.
		/// </summary>
		public static void GameObjectPoolAwareDestroy(GameObject gameObject)
		{
			PooledGameObject pooledGameObject = gameObject.GetComponent<PooledGameObject>();
			if(pooledGameObject != null && pooledGameObject.pool != null && pooledGameObject.pool.ContainsBorrowedObject(gameObject))
			{
				pooledGameObject.pool.ReturnObject(gameObject);
			}
			else
			{
				Object.Destroy(gameObject);
			}
		}
	}
}
