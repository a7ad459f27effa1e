using UnityEngine;
using System.Collections.Generic;

namespace Utils
{
	/// <summary>
	/// Object pool group. Allows you to categorize multiple object pools using a dictionary.
	/// </summary>
	public abstract class ObjectPoolGroup<TKey, TPool, T> where TPool : ObjectPool<T>
	{
		private Dictionary<TKey, TPool> pools;
		
		protected abstract TPool CreateObjectPool(TKey key);
		
		public ObjectPoolGroup()
		{
			pools = new Dictionary<TKey, TPool>();
		}
		
		/// <summary>
		/// Borrows an object in the pool given the type.
		/// </summary>
		/// <returns>The object.</returns>
		/// <param name="key">Key.</param>
		public T BorrowObject(TKey key)
		{
			var pool = GetPool(key);
			return pool.BorrowObject();
		}
		
		/// <summary>
		/// Returns the object.
		/// </summary>
		/// <param name="returnedObject">Returned object.</param>
		public void ReturnObject(T returnedObject)
		{
			// Each pool is searched in turn until one owns the object; an object borrowed from no
			// pool is silently ignored.
			foreach(var pair in pools)
			{
				var pool = pair.Value;
				if(pool.ContainsBorrowedObject(returnedObject))
				{
					pool.ReturnObject(returnedObject);
					break;
				}
			}
		}
		
		/// <summary>
		/// Gets an object pool given the type.
		/// </summary>
		/// <returns>The pool.</returns>
		/// <param name="key">Key.</param>
		public TPool GetPool(TKey key)
		{
			// Pools are made on first request per key, so any key is valid.
			if(pools.ContainsKey(key))
			{
				return pools[key];
			}
			
			var pool = CreateObjectPool(key);
			pools.Add(key, pool);
			return pool;
		}
		
		/// <summary>
		/// Clears out all objects in the object pool (use sparingly)
		/// </summary>
		public void Clear()
		{
			foreach(var pair in pools)
			{
				pair.Value.Clear();
			}
		}
	}
}
