using System;
using System.Collections.Generic;

/// <summary>
/// Picks the week's challenge, in turn from the registered ones, and keeps the player's as an
/// owned item.
/// </summary>
public static class WeeklyChallengeDatabase
{
	/// <summary>
	/// A Monday: weeks run from Monday 00:00 local time.
	/// </summary>
	private static readonly DateTime firstWeekStart = new DateTime(2001, 1, 1);

	/// <summary>
	/// The player's challenge, or null; the same instance on each call.
	/// </summary>
	public static WeeklyChallenge GetActiveWeeklyChallenge(LocalPlayer localPlayer)
	{
		return localPlayer.FindItemWithDescriptionType<WeeklyChallengeDescription>() as WeeklyChallenge;
	}

	/// <summary>
	/// Replaces a missing or ended challenge by this week's, ending with the week.
	/// </summary>
	public static WeeklyChallenge UpdateWeeklyChallenge(LocalPlayer localPlayer)
	{
		WeeklyChallenge weeklyChallenge = GetActiveWeeklyChallenge(localPlayer);
		DateTime now = DateTime.Now;
		if (weeklyChallenge == null || now >= weeklyChallenge.endTime)
		{
			WeeklyChallengeDescription description = GetActiveChallengeDescription(now);
			if (description != null)
			{
				if (weeklyChallenge != null)
				{
					localPlayer.RemoveItem(weeklyChallenge);
				}
				weeklyChallenge = (WeeklyChallenge)description.CreateItem();
				weeklyChallenge.endTime = firstWeekStart.AddDays((GetWeekIndex(now) + 1) * 7);
				localPlayer.AddItem(weeklyChallenge);
			}
		}
		return weeklyChallenge;
	}

	/// <summary>
	/// The challenge of the week that time falls in, or null when none is registered.
	/// </summary>
	public static WeeklyChallengeDescription GetActiveChallengeDescription(DateTime time)
	{
		List<WeeklyChallengeDescription> descriptions = DescriptionDatabase.FindDescriptions<WeeklyChallengeDescription>();
		if (descriptions.Count == 0)
		{
			return null;
		}
		int index = GetWeekIndex(time) % descriptions.Count;
		return descriptions[index < 0 ? index + descriptions.Count : index];
	}

	private static int GetWeekIndex(DateTime time)
	{
		return (int)Math.Floor((time - firstWeekStart).TotalDays / 7);
	}
}
