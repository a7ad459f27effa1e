// Stands in for the ad network SDKs (Chartboost, Tapjoy, AdColony, Vungle, Iddiction, Heyzap): none has an ad to show.

/// <summary>
/// One ad network's SDK; none is supported on this build, so nothing loads or shows.
/// </summary>
public class AdNetwork
{
	public static readonly AdNetwork chartboost = new AdNetwork();
	public static readonly AdNetwork tapjoy = new AdNetwork();
	public static readonly AdNetwork adColony = new AdNetwork();
	public static readonly AdNetwork vungle = new AdNetwork();
	public static readonly AdNetwork iddiction = new AdNetwork();
	public static readonly AdNetwork heyzap = new AdNetwork();

	public bool IsSupported()
	{
		return false;
	}

	public void CacheInterstitial()
	{
	}

	public bool HasInterstitial()
	{
		return false;
	}

	public void ShowInterstitial()
	{
	}

	public bool HasMoreApps()
	{
		return false;
	}

	public void ShowMoreApps()
	{
	}
}
