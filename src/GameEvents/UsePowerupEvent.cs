/*
 * Passes the used powerup's description to this type's listeners; Dispatch creates the event only
 * when the dispatcher holds a listener for it.
 */
namespace GameEvents
{
	/// <summary>
	/// Sent when a powerup is used.
	/// </summary>
	public class UsePowerupEvent : GameEvent
	{
		public Powerups.PowerupDescription powerupDescription;

		public UsePowerupEvent(Powerups.PowerupDescription powerupDescription)
		{
			this.powerupDescription = powerupDescription;
		}

		public static void Dispatch(EventDispatcher dispatcher, Powerups.PowerupDescription powerupDescription)
		{
			if (dispatcher.HasEventListeners<UsePowerupEvent>())
			{
				dispatcher.DispatchEvent<UsePowerupEvent>(new UsePowerupEvent(powerupDescription));
			}
		}
	}
}
