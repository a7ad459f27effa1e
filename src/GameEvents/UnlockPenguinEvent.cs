/*
 * Hands the unlocked penguin's description to each listener of this type through the dispatcher;
 * Dispatch builds the event only when a listener is registered.
 */
namespace GameEvents
{
	/// <summary>
	/// Sent when the player gets a penguin.
	/// </summary>
	public class UnlockPenguinEvent : GameEvent
	{
		public PenguinDescription penguinDescription;

		public UnlockPenguinEvent(PenguinDescription penguinDescription)
		{
			this.penguinDescription = penguinDescription;
		}

		public static void Dispatch(EventDispatcher dispatcher, PenguinDescription penguinDescription)
		{
			if (dispatcher.HasEventListeners<UnlockPenguinEvent>())
			{
				dispatcher.DispatchEvent<UnlockPenguinEvent>(new UnlockPenguinEvent(penguinDescription));
			}
		}
	}
}
