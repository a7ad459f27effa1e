using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A behaviour of which one instance per class is reachable while it is registered.
/// </summary>
public class SingletonBehaviour : MonoBehaviour
{
	private static Dictionary<Type, SingletonBehaviour> instances = new Dictionary<Type, SingletonBehaviour>();

	protected void RegisterInstance()
	{
		instances[this.GetType()] = this;
	}

	protected void RemoveInstance()
	{
		SingletonBehaviour instance;
		if(instances.TryGetValue(this.GetType(), out instance) && instance == this)
		{
			instances.Remove(this.GetType());
		}
	}

	/// <summary>
	/// The registered instance, or null when there is none.
	/// </summary>
	public static T GetInstance<T>() where T : SingletonBehaviour
	{
		SingletonBehaviour instance;
		instances.TryGetValue(typeof(T), out instance);
		return instance as T;
	}
}
