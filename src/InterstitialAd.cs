// Stands in for a full-screen ad of an ad network SDK; no such SDK is in this build.

/// <summary>
/// A full-screen ad between screens; none is supported here, so none loads or shows.
/// </summary>
public class InterstitialAd
{
	public bool IsSupported()
	{
		return false;
	}

	public void Load()
	{
	}

	public bool IsReady()
	{
		return false;
	}

	public void Show()
	{
	}
}
