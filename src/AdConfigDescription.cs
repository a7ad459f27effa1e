/*
 * Reads an ad configuration from XML and turns it into lists of ad objects for the current device.
 * InitializeFromXml fills platforms and then builds one provider description per recognized child
 * element, keeping document order. The three Create methods later walk that providers list in the
 * same order, ask each provider for one ad of a kind and drop providers that return none.
 * MathCurrentPlatform lets a caller decide whether the whole configuration applies here before
 * using it.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class AdConfigDescription : Description
{
	public List<AdProviderDescription> providers = new List<AdProviderDescription>();

	public RuntimePlatformGroup[] platforms;

	public override void InitializeFromXml(XmlElement element)
	{
		// Base parsing runs first so the shared fields are set before the children are read.
		base.InitializeFromXml(element);
		this.platforms = base.ParseRuntimePlatformGroupsFromChildXmlElement(element, "platform");
		foreach (XmlNode xmlNode in element.ChildNodes)
		{
			XmlElement childElement = xmlNode as XmlElement;
			if (childElement != null)
			{
				AdProviderDescription adProviderDescription = null;
				// Element names are matched exactly and case-sensitively. Any other child,
				// including the platform elements, leaves the description null and is skipped.
				switch (childElement.Name)
				{
				case "chartboost":
					adProviderDescription = new ChartboostAdProviderDescription();
					break;
				case "tapjoy":
					adProviderDescription = new TapjoyAdProviderDescription();
					break;
				case "adcolony":
					adProviderDescription = new AdColonyAdProviderDescription();
					break;
				case "vungle":
					adProviderDescription = new VungleAdProviderDescription();
					break;
				case "iddiction":
					adProviderDescription = new IddictionAdProviderDescription();
					break;
				case "heyzap":
					adProviderDescription = new HeyzapAdProviderDescription();
					break;
				}
				if (adProviderDescription != null)
				{
					// Each provider parses its own element, so its settings stay local to it.
					adProviderDescription.InitializeFromXml(childElement);
					this.providers.Add(adProviderDescription);
				}
			}
		}
	}

	public List<InterstitialAd> CreateInterstitialAds()
	{
		List<InterstitialAd> list = new List<InterstitialAd>();
		foreach (AdProviderDescription adProviderDescription in this.providers)
		{
			InterstitialAd interstitialAd = adProviderDescription.CreateInterstitialAd();
			// Interstitials also have to pass IsSupported, so a provider whose interstitial cannot
			// run here adds nothing.
			if (interstitialAd != null && interstitialAd.IsSupported())
			{
				list.Add(interstitialAd);
			}
		}
		return list;
	}

	public List<VideoAd> CreateVideoAds()
	{
		List<VideoAd> list = new List<VideoAd>();
		foreach (AdProviderDescription adProviderDescription in this.providers)
		{
			VideoAd videoAd = adProviderDescription.CreateVideoAd();
			if (videoAd != null)
			{
				list.Add(videoAd);
			}
		}
		return list;
	}

	public List<MoreGamesAd> CreateMoreGamesAds()
	{
		List<MoreGamesAd> list = new List<MoreGamesAd>();
		foreach (AdProviderDescription adProviderDescription in this.providers)
		{
			MoreGamesAd moreGamesAd = adProviderDescription.CreateMoreGamesAd();
			if (moreGamesAd != null)
			{
				list.Add(moreGamesAd);
			}
		}
		return list;
	}

	public bool MathCurrentPlatform()
	{
		// An absent or empty platform list means the configuration applies on every platform.
		return this.platforms == null || this.platforms.Length == 0 || RuntimePlatformUtils.MatchCurrentPlatformGroups(this.platforms);
	}
}
