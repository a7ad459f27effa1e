/// <summary>
/// An ad network's page of other games.
/// </summary>
public class MoreGamesAd
{
	private AdNetwork network;

	public MoreGamesAd(AdNetwork network)
	{
		this.network = network;
	}

	public bool IsAvailable()
	{
		return this.network.IsSupported() && this.network.HasMoreApps();
	}

	public void Show()
	{
		this.network.ShowMoreApps();
	}
}
