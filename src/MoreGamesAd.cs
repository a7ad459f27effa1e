// Stands in for the more-games page of an ad network SDK; no such SDK is in this build.

/// <summary>
/// A page of other games; never available here.
/// </summary>
public class MoreGamesAd
{
	public bool IsAvailable()
	{
		return false;
	}

	public void Show()
	{
	}
}
