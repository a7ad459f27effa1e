/// <summary>
/// The stores an AppID holds an id for.
/// </summary>
public enum AppStoreIDType
{
	GOOGLE_PLAY
}
