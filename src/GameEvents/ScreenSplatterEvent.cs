namespace GameEvents
{
	/// <summary>
	/// Sent when ink splatters over the screen.
	/// </summary>
	public class ScreenSplatterEvent : GameEvent
	{
		public static void Dispatch(EventDispatcher dispatcher)
		{
			if (dispatcher.HasEventListeners<ScreenSplatterEvent>())
			{
				dispatcher.DispatchEvent<ScreenSplatterEvent>(new ScreenSplatterEvent());
			}
		}
	}
}
