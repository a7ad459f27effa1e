/// <summary>
/// A video ad from one ad network; nothing plays one yet.
/// </summary>
public class VideoAd
{
	private AdNetwork network;

	public VideoAd(AdNetwork network)
	{
		this.network = network;
	}
}
