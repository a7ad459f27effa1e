// The ad networks below stand in for their SDKs, none of which is in this build: their ads are
// never supported, loaded or available.

/// <summary>
/// One ad network of an ad config: the kinds of ad it gives, none by default.
/// </summary>
public abstract class AdProviderDescription : Description
{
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

public class ChartboostAdProviderDescription : AdProviderDescription
{
	public override InterstitialAd CreateInterstitialAd()
	{
		return new InterstitialAd();
	}

	public override MoreGamesAd CreateMoreGamesAd()
	{
		return new MoreGamesAd();
	}
}

public class TapjoyAdProviderDescription : AdProviderDescription
{
	public override InterstitialAd CreateInterstitialAd()
	{
		return new InterstitialAd();
	}
}

public class AdColonyAdProviderDescription : AdProviderDescription
{
	public override VideoAd CreateVideoAd()
	{
		return new VideoAd();
	}
}

public class VungleAdProviderDescription : AdProviderDescription
{
	public override VideoAd CreateVideoAd()
	{
		return new VideoAd();
	}
}

public class IddictionAdProviderDescription : AdProviderDescription
{
	public override InterstitialAd CreateInterstitialAd()
	{
		return new InterstitialAd();
	}
}

public class HeyzapAdProviderDescription : AdProviderDescription
{
	public override InterstitialAd CreateInterstitialAd()
	{
		return new InterstitialAd();
	}
}
