using System.Collections.Generic;
using System.Xml;

/// <summary>
/// A weekly token challenge: its texts, the token's icon prefab and the reward tiers in
/// ascending token order.
/// </summary>
public class WeeklyChallengeDescription : Description
{
	/// <summary>
	/// Localisation keys.
	/// </summary>
	public string title;
	public string tokenName;

	public string tokenIcon;

	public List<ChallengeRewardDescription> rewards = new List<ChallengeRewardDescription>();

	/// <summary>
	/// The player's challenge of this kind.
	/// </summary>
	public override Item.BaseItem CreateItem()
	{
		return new WeeklyChallenge(this);
	}

	/// <summary>
	/// Reads the attributes title, tokenName and tokenIcon and a reward child per tier.
	/// </summary>
	public override void InitializeFromXml(XmlElement element)
	{
		base.InitializeFromXml(element);
		this.title = ParseStringXmlAttribute(element, "title", null);
		this.tokenName = ParseStringXmlAttribute(element, "tokenName", null);
		this.tokenIcon = ParseStringXmlAttribute(element, "tokenIcon", null);
		foreach (XmlNode node in element.ChildNodes)
		{
			if (node is XmlElement && node.Name == "reward")
			{
				ChallengeRewardDescription reward = new ChallengeRewardDescription();
				reward.InitializeFromXml((XmlElement)node);
				this.rewards.Add(reward);
			}
		}
	}
}
