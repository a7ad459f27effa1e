using UnityEngine;

namespace Utils
{
	/// <summary>
	/// One GameObjectPool per prefab.
	/// </summary>
	public class GameObjectPoolGroup : ObjectPoolGroup<GameObject, GameObjectPool, GameObject>
	{
		private int maxPoolObjects;

		public GameObjectPoolGroup(int maxPoolObjects)
		{
			this.maxPoolObjects = maxPoolObjects;
		}

		protected override GameObjectPool CreateObjectPool(GameObject prefab)
		{
			return new GameObjectPool(prefab, this.maxPoolObjects);
		}

		/// <summary>
		/// An instance of the prefab at that path, or null when there is no such prefab.
		/// </summary>
		public GameObject BorrowGameObject(string path)
		{
			GameObject prefab = GameObjectDatabase.instance.GetGameObject(path);
			return prefab != null ? this.BorrowGameObject(prefab) : null;
		}

		public GameObject BorrowGameObject(GameObject prefab)
		{
			return this.BorrowObject(prefab);
		}
	}
}
