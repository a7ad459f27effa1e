using UnityEngine;

namespace GameEvents
{
	/// <summary>
	/// Sent when a fish pickup is placed on the track.
	/// </summary>
	public class FishPickupGeneratedEvent : GameEvent
	{
		public GameObject pickup;

		public FishPickupGeneratedEvent(GameObject pickup)
		{
			this.pickup = pickup;
		}

		public static void Dispatch(EventDispatcher dispatcher, GameObject pickup)
		{
			if (dispatcher.HasEventListeners<FishPickupGeneratedEvent>())
			{
				dispatcher.DispatchEvent<FishPickupGeneratedEvent>(new FishPickupGeneratedEvent(pickup));
			}
		}
	}
}
