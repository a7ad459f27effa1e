namespace GameEvents
{
	/// <summary>
	/// Base of the events sent through the EventDispatcher.
	/// </summary>
	public class GameEvent
	{
	}
}
