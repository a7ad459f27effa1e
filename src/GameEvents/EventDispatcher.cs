using System;
using System.Collections.Generic;

namespace GameEvents
{
	/// <summary>
	/// Sends each event to the listeners of its type; a listener may remove itself while an event
	/// is sent.
	/// </summary>
	public class EventDispatcher
	{
		private Dictionary<Type, List<Delegate>> listeners = new Dictionary<Type, List<Delegate>>();

		/// <summary>
		/// Adding a listener twice keeps one.
		/// </summary>
		public void AddEventListener<T>(Action<T> listener) where T : GameEvent
		{
			List<Delegate> list;
			if(!this.listeners.TryGetValue(typeof(T), out list))
			{
				list = new List<Delegate>();
				this.listeners[typeof(T)] = list;
			}
			if(!list.Contains(listener))
			{
				list.Add(listener);
			}
		}

		public void RemoveEventListener<T>(Action<T> listener) where T : GameEvent
		{
			List<Delegate> list;
			if(this.listeners.TryGetValue(typeof(T), out list))
			{
				list.Remove(listener);
			}
		}

		public bool HasEventListeners<T>() where T : GameEvent
		{
			List<Delegate> list;
			return this.listeners.TryGetValue(typeof(T), out list) && list.Count > 0;
		}

		public void DispatchEvent<T>(T gameEvent) where T : GameEvent
		{
			List<Delegate> list;
			if(this.listeners.TryGetValue(typeof(T), out list))
			{
				foreach(Delegate listener in list.ToArray())
				{
					((Action<T>)listener)(gameEvent);
				}
			}
		}
	}
}
