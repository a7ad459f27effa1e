/// <summary>
/// Constants shared by the whole game.
/// </summary>
public class GameConstants
{
	/// <summary>
	/// The save format written; version 1 keeps the equipped items.
	/// </summary>
	public const int SAVE_VERSION = 1;
}
