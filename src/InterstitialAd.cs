/// <summary>
/// A full-screen ad between screens, from one ad network.
/// </summary>
public class InterstitialAd
{
	private AdNetwork network;

	public InterstitialAd(AdNetwork network)
	{
		this.network = network;
	}

	public bool IsSupported()
	{
		return this.network.IsSupported();
	}

	public void Load()
	{
		this.network.CacheInterstitial();
	}

	public bool IsReady()
	{
		return this.network.HasInterstitial();
	}

	public void Show()
	{
		this.network.ShowInterstitial();
	}
}
