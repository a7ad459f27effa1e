/// <summary>
/// One ad network of an ad config: the kinds of ad it gives, none by default.
/// </summary>
public abstract class AdProviderDescription : Description
{
	/// <summary>
	/// Each Create method returns null here, meaning the network gives no ad of that kind; a
	/// subclass overrides only the kinds its network supplies, so callers must check for null.
	/// </summary>
	public virtual InterstitialAd CreateInterstitialAd()
	{
		return null;
	}

	public virtual VideoAd CreateVideoAd()
	{
		return null;
	}

	public virtual MoreGamesAd CreateMoreGamesAd()
	{
		return null;
	}
}

/// <summary>
/// Gives interstitial and more-games ads, each tagged with the Chartboost network, and no video ad.
/// </summary>
public class ChartboostAdProviderDescription : AdProviderDescription
{
	public override InterstitialAd CreateInterstitialAd()
	{
		return new InterstitialAd(AdNetwork.chartboost);
	}

	public override MoreGamesAd CreateMoreGamesAd()
	{
		return new MoreGamesAd(AdNetwork.chartboost);
	}
}

public class TapjoyAdProviderDescription : AdProviderDescription
{
	public override InterstitialAd CreateInterstitialAd()
	{
		return new InterstitialAd(AdNetwork.tapjoy);
	}
}

/// <summary>
/// Gives only video ads; AdColony and Vungle are the two providers here that override
/// CreateVideoAd.
/// </summary>
public class AdColonyAdProviderDescription : AdProviderDescription
{
	public override VideoAd CreateVideoAd()
	{
		return new VideoAd(AdNetwork.adColony);
	}
}

public class VungleAdProviderDescription : AdProviderDescription
{
	public override VideoAd CreateVideoAd()
	{
		return new VideoAd(AdNetwork.vungle);
	}
}

/// <summary>
/// Like Tapjoy and Heyzap, gives only interstitial ads.
/// </summary>
public class IddictionAdProviderDescription : AdProviderDescription
{
	public override InterstitialAd CreateInterstitialAd()
	{
		return new InterstitialAd(AdNetwork.iddiction);
	}
}

public class HeyzapAdProviderDescription : AdProviderDescription
{
	public override InterstitialAd CreateInterstitialAd()
	{
		return new InterstitialAd(AdNetwork.heyzap);
	}
}
