/// <summary>
/// The platform families that data can be tagged with; ALL matches every platform.
/// </summary>
public enum RuntimePlatformGroup
{
	ALL,
	ANDROID,
	IOS,
	WP8,
	OTHERS
}
