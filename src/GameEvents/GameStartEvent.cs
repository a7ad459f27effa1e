namespace GameEvents
{
	/// <summary>
	/// Sent when a run starts.
	/// </summary>
	public class GameStartEvent : GameEvent
	{
		public static void Dispatch(EventDispatcher dispatcher)
		{
			if (dispatcher.HasEventListeners<GameStartEvent>())
			{
				dispatcher.DispatchEvent<GameStartEvent>(new GameStartEvent());
			}
		}
	}
}
