/*
 * Event carrying a collected pickup object and its distance. Dispatch builds one only when the
 * dispatcher has listeners for this type.
 */
using Game;
using UnityEngine;

namespace GameEvents
{
	public class CollectFishEvent : GameEvent
	{
		public GameObject pickup;
		public float distance;

		public CollectFishEvent(GameObject pickup, float distance)
		{
			this.pickup = pickup;
			this.distance = distance;
		}

		public static void Dispatch(EventDispatcher dispatcher, GameObject pickup, float distance)
		{
			if (dispatcher.HasEventListeners<CollectFishEvent>())
			{
				dispatcher.DispatchEvent<CollectFishEvent>(new CollectFishEvent(pickup, distance));
			}
		}
	}
}
