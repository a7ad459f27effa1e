using System;
using System.Collections.Generic;
using System.IO;
using Utils;

/// <summary>
/// The player's run at a weekly challenge, kept as an owned item: the tokens collected, the
/// reward tiers given and the items they gave.
/// </summary>
public class WeeklyChallenge : Item.BaseItem
{
	public int tokens;
	public int claimedRewards;
	public DateTime endTime;

	/// <summary>
	/// One per reward tier; a mystery box tier holds what the box gave once it is reached.
	/// </summary>
	public List<ChallengeRewardItem> rewardItems = new List<ChallengeRewardItem>();

	public WeeklyChallenge(WeeklyChallengeDescription weeklyChallengeDescription) : base(weeklyChallengeDescription)
	{
		foreach (ChallengeRewardDescription reward in weeklyChallengeDescription.rewards)
		{
			this.rewardItems.Add(new ChallengeRewardItem(reward.itemDescription, reward.count));
		}
	}

	public WeeklyChallengeDescription weeklyChallengeDescription
	{
		get { return this.description as WeeklyChallengeDescription; }
	}

	public TimeSpan GetTimeLeft(DateTime now)
	{
		return this.endTime - now;
	}

	public bool IsCompleted()
	{
		return this.GetRewardIndex(this.tokens) == this.rewardItems.Count - 1;
	}

	/// <summary>
	/// 0 once every tier is reached.
	/// </summary>
	public int GetTokensToNextReward()
	{
		int next = this.GetRewardIndex(this.tokens) + 1;
		if (next >= this.rewardItems.Count)
		{
			return 0;
		}
		return this.weeklyChallengeDescription.rewards[next].tokens - this.tokens;
	}

	/// <summary>
	/// The highest tier reached with that many tokens, or -1.
	/// </summary>
	public int GetRewardIndex(int tokens)
	{
		List<ChallengeRewardDescription> rewards = this.weeklyChallengeDescription.rewards;
		int index = -1;
		while (index + 1 < rewards.Count && tokens >= rewards[index + 1].tokens)
		{
			index++;
		}
		return index;
	}

	/// <summary>
	/// Adds the tokens and gives the player each tier newly reached; a mystery box tier gives,
	/// and is replaced by, the item picked from the box.
	/// </summary>
	public void AddToken(int count)
	{
		this.tokens += count;
		int index = this.GetRewardIndex(this.tokens);
		for (int i = this.claimedRewards; i <= index; i++)
		{
			MysteryBoxDescription mysteryBoxDescription = this.rewardItems[i].itemDescription as MysteryBoxDescription;
			if (mysteryBoxDescription != null)
			{
				ChallengeRewardItem pickedItem = mysteryBoxDescription.PickItem();
				if (pickedItem == null)
				{
					continue;
				}
				this.rewardItems[i] = pickedItem;
			}
			this.rewardItems[i].AddTo(MainController.instance.localPlayer);
		}
		if (index + 1 > this.claimedRewards)
		{
			this.claimedRewards = index + 1;
		}
	}

	public override void WriteSaveData(BinaryWriter writer)
	{
		writer.Write(this.tokens);
		writer.Write(this.claimedRewards);
		writer.Write(this.endTime.Ticks);
		writer.Write(this.rewardItems.Count);
		foreach (ChallengeRewardItem rewardItem in this.rewardItems)
		{
			BinarySaveUtils.WriteDescription(rewardItem.itemDescription, writer);
			writer.Write(rewardItem.count);
		}
	}

	/// <summary>
	/// A saved reward item whose description is gone keeps the tier's own.
	/// </summary>
	public override void ReadSaveData(BinaryReader reader)
	{
		this.tokens = reader.ReadInt32();
		this.claimedRewards = reader.ReadInt32();
		this.endTime = new DateTime(reader.ReadInt64());
		int count = reader.ReadInt32();
		for (int i = 0; i < count; i++)
		{
			Description itemDescription = BinarySaveUtils.ReadDescription(reader);
			int itemCount = reader.ReadInt32();
			if (itemDescription != null && i < this.rewardItems.Count)
			{
				this.rewardItems[i] = new ChallengeRewardItem(itemDescription, itemCount);
			}
		}
	}
}
