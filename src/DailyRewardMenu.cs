/*
 * Lays out one entry per daily reward description, choosing the claimed, collect or future prefab
 * from the player's consecutive claim days, and adds the reward's coins when a claim succeeds.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;

public class DailyRewardMenu : MenuBase
{
	public GameObject claimedEntryPrefab;
	public GameObject collectEntryPrefab;
	public GameObject futureEntryPrefab;
	public UIGrid entryGrid;

	private DailyReward dailyReward;

	void OnEnable()
	{
		AnalyticsManager.LogScreen("Daily Bonus Screen");
	}

	public void Start()
	{
		dailyReward = MainController.instance.localPlayer.dailyReward;
		dailyReward.Update();
		
		List<DailyRewardDescription> dailyRewardDescriptions = DescriptionDatabase.FindDescriptions<DailyRewardDescription>();
		// Capped at Count - 1 so today's index stays inside the list. For example, 7 rewards and
		// 10 claim days give 6 claimed entries, and index 6 becomes today.
		int numberOfClaimedEntries = MathUtils.MinInt2(dailyReward.consecutiveClaimDays, dailyRewardDescriptions.Count - 1);
		
		for (int i=0; i<dailyRewardDescriptions.Count; i++)
		{
			GameObject entryPrefab;
			if (i < numberOfClaimedEntries)
			{
				entryPrefab = claimedEntryPrefab;
			}
			else if (i == numberOfClaimedEntries)
			{
				// Once today's reward is claimed, its entry also uses the claimed prefab.
				if (dailyReward.claimed)
				{
					entryPrefab = claimedEntryPrefab;
				}
				else
				{
					entryPrefab = collectEntryPrefab;
				}
			}
			else
			{
				entryPrefab = futureEntryPrefab;
			}
			
			GameObject entryGameObject = GameObjectUtils.InstantiateGameObject(entryPrefab.gameObject, entryGrid.transform);
			entryGameObject.name = i.ToString();
			
			DailyRewardEntry dailyRewardEntry = entryGameObject.GetComponent<DailyRewardEntry>();
			dailyRewardEntry.dailyRewardDescription = dailyRewardDescriptions[i];
			// 0 for today, negative for past days and positive for future ones.
			dailyRewardEntry.daysFromToday = i - numberOfClaimedEntries;
		}
		
		entryGrid.Reposition();
	}

	public void TryToClaimDailyReward(DailyRewardDescription description)
	{
		// Coins are added only when Claim reports success.
		if (dailyReward.Claim())
		{
			MainController.instance.localPlayer.coins += description.coins;
		}
	}
}
