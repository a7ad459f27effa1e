using UnityEngine;

namespace Utils
{
	/// <summary>
	/// A pool of instances of one prefab; a stored instance is inactive.
	/// </summary>
	public class GameObjectPool : ObjectPool<GameObject>
	{
		private GameObject prefab;

		public GameObjectPool(GameObject prefab, int maxPoolObjects)
		{
			this.prefab = prefab;
			this.maxPoolObjects = maxPoolObjects;
		}

		protected override GameObject CreateNewObject()
		{
			GameObject gameObject = (GameObject)Object.Instantiate(this.prefab);
			PooledGameObject pooledGameObject = gameObject.GetComponent<PooledGameObject>();
			if(pooledGameObject == null)
			{
				pooledGameObject = gameObject.AddComponent<PooledGameObject>();
			}
			pooledGameObject.pool = this;
			return gameObject;
		}

		protected override void ActivateObject(GameObject objectToReset)
		{
			objectToReset.SetActive(true);
		}

		protected override void DeactivateObject(GameObject objectToReset)
		{
			objectToReset.SetActive(false);
		}

		protected override void DestroyObject(GameObject obj)
		{
			Object.Destroy(obj);
		}
	}

	/// <summary>
	/// Marks an instance made by a pool, so that it can go back to it.
	/// </summary>
	public class PooledGameObject : MonoBehaviour
	{
		public GameObjectPool pool;
	}
}
