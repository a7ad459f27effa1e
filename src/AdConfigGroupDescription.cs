using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The ad configs of one place in the game; the first matching the running platform applies.
/// </summary>
public class AdConfigGroupDescription : Description
{
	public List<AdConfigDescription> adConfigs = new List<AdConfigDescription>();

	public override void InitializeFromXml(XmlElement element)
	{
		base.InitializeFromXml(element);
		foreach(XmlNode node in element.ChildNodes)
		{
			XmlElement childElement = node as XmlElement;
			AdConfigDescription adConfig = childElement != null ? XmlToTypeMappings.CreateInstanceFromXmlName(childElement.Name) as AdConfigDescription : null;
			if(adConfig != null)
			{
				adConfig.InitializeFromXml(childElement);
				this.adConfigs.Add(adConfig);
			}
		}
	}

	/// <summary>
	/// Null when no config matches the running platform.
	/// </summary>
	public AdConfigDescription GetCurrentPlatformAdConfig()
	{
		foreach(AdConfigDescription adConfig in this.adConfigs)
		{
			if(adConfig.MathCurrentPlatform())
			{
				return adConfig;
			}
		}
		return null;
	}

	public List<InterstitialAd> CreateInterstitialAds()
	{
		AdConfigDescription adConfig = this.GetCurrentPlatformAdConfig();
		return adConfig != null ? adConfig.CreateInterstitialAds() : new List<InterstitialAd>();
	}

	public List<MoreGamesAd> CreateMoreGamesAds()
	{
		AdConfigDescription adConfig = this.GetCurrentPlatformAdConfig();
		return adConfig != null ? adConfig.CreateMoreGamesAds() : new List<MoreGamesAd>();
	}
}
