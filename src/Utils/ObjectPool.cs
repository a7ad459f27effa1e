using UnityEngine;
using System.Collections.Generic;

namespace Utils
{
	/// <summary>
	/// Object pool. You inherit from this to create a custom object pool.
	/// The object pool stores objects when they go off screen (like bullets that went off screen)
	/// It then returns them so that you can create objects and reduce memory usage and GC calls.
	/// The ObjectPoolGroup object is used to group together object pools so that you can have object pools to categorize
	/// different objects you store.
	/// </summary>
	public abstract class ObjectPool<T>
	{
		private List<T> pooledObjects; //Objects in pool
		private List<T> borrowedObjects; //Objects in use
		
		//Creates new object
		protected abstract T CreateNewObject();
		
		private int _maxPoolObjects = -1;
		
		public ObjectPool()
		{
			pooledObjects = new List<T>();
			borrowedObjects = new List<T>();
		}
		
		/// <summary>
		/// This will be the max stored objects in the pool.
		/// All objects after the max value will be deleted.
		/// This is used in some cases for memory reasons.
		/// </summary>
		public int maxPoolObjects
		{
			get
			{
				return _maxPoolObjects;
			}
			
			set
			{
				// Shrinking removes from the end, keeping the oldest pooled objects; -1 means
				// unlimited and never trims.
				if(value >= 0 && value < pooledObjects.Count)
				{
					//Destroy all extra objects
					// The bound is the new limit, which the removals do not move, e.g. Count 5 and
					// value 2 removes indices 4, 3 and 2.
					for(int i=pooledObjects.Count-1; i>=value; i--)
					{
						DestroyObject(pooledObjects[i]);
						pooledObjects.RemoveAt(i);
					}
				}
				
				this._maxPoolObjects = value;
			}
		}
		
		/// <summary>
		/// Borrows the object.
		/// </summary>
		/// <returns>The object.</returns>
		public T BorrowObject()
		{
			T objectToBorrow;
			
			// Pooled objects are reused oldest first; ActivateObject runs only on reused objects,
			// never on freshly created ones.
			if(pooledObjects.Count > 0)
			{
				objectToBorrow = pooledObjects[0];
				ActivateObject(objectToBorrow);
				pooledObjects.RemoveAt(0);
			}
			else
			{
				objectToBorrow = CreateNewObject();
			}
			
			borrowedObjects.Add(objectToBorrow);
			return objectToBorrow;
		}
		
		/// <summary>
		/// Returns the object.
		/// </summary>
		/// <param name="returnedObject">Returned object.</param>
		public void ReturnObject(T returnedObject)
		{
			// Deactivation and pooling happen even when the object was never borrowed from this
			// pool, so returning one twice puts it in the pool twice.
			borrowedObjects.Remove(returnedObject);
			DeactivateObject(returnedObject);
			
			// A limit of 0 destroys every returned object.
			if(IsPoolFull())
			{
				DestroyObject(returnedObject);
			}
			else
			{
				pooledObjects.Add(returnedObject);
			}
		}
		
		/// <summary>
		/// Whether the pool is full. maxPoolObjects is the max value.
		/// </summary>
		/// <returns><c>true</c>, if pool full was ised, <c>false</c> otherwise.</returns>
		private bool IsPoolFull()
		{
			return maxPoolObjects >= 0 && pooledObjects.Count >= maxPoolObjects;
		}
		
		/// <summary>
		/// Gets the number of active objects.
		/// </summary>
		/// <returns>The number active.</returns>
		public int GetNumActive()
		{
			return borrowedObjects.Count;
		}
		
		/// <summary>
		/// Gets all borrowed objects.
		/// </summary>
		/// <returns>The borrowed objects.</returns>
		public List<T> GetBorrowedObjects()
		{
			// This is the live list, so returning objects while iterating over it changes it under
			// the loop.
			return borrowedObjects;
		}
		
		/// <summary>
		/// If the pool contains a specific borrowed object.
		/// </summary>
		/// <returns><c>true</c>, if borrowed object was containsed, <c>false</c> otherwise.</returns>
		/// <param name="borrowedObject">Borrowed object.</param>
		public bool ContainsBorrowedObject(T borrowedObject)
		{
			return borrowedObjects.Contains(borrowedObject);
		}
		
		/// <summary>
		/// Clears out all objects.
		/// </summary>
		public void Clear()
		{
			// Borrowed objects are destroyed too, so callers holding them must drop their
			// references.
			foreach(var item in pooledObjects)
			{
				DestroyObject(item);
			}
			
			foreach(var item in borrowedObjects)
			{
				DestroyObject(item);
			}
			
			pooledObjects.Clear();
			borrowedObjects.Clear();
		}
		
		/// <summary>
		/// Please override this. This is the function that is called when you destroy the object.
		/// </summary>
		/// <param name="obj">Object.</param>
		protected virtual void DestroyObject(T obj){}
		
		/// <summary>
		/// Please override this. This is called when you remove the object from storage and return it.
		/// </summary>
		/// <param name="objectToReset">Object to reset.</param>
		protected virtual void ActivateObject(T objectToReset){}
		
		/// <summary>
		/// Please override this. This is called when you want to store the object.
		/// </summary>
		/// <param name="objectToReset">Object to reset.</param>
		protected virtual void DeactivateObject(T objectToReset){}
	}
}
