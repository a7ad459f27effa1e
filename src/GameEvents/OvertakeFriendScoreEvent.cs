/*
 * Hands the friend whose score was passed to every listener of this event type, and builds the
 * event only when one is registered.
 */
namespace GameEvents
{
	/// <summary>
	/// Sent when the run's score passes a friend's.
	/// </summary>
	public class OvertakeFriendScoreEvent : GameEvent
	{
		public Social.GameUser gameUser;

		public OvertakeFriendScoreEvent(Social.GameUser gameUser)
		{
			this.gameUser = gameUser;
		}

		public static void Dispatch(EventDispatcher dispatcher, Social.GameUser gameUser)
		{
			// With no listeners the event object is never created.
			if (dispatcher.HasEventListeners<OvertakeFriendScoreEvent>())
			{
				dispatcher.DispatchEvent<OvertakeFriendScoreEvent>(new OvertakeFriendScoreEvent(gameUser));
			}
		}
	}
}
