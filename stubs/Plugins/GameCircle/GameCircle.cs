// Stands in for Amazon GameCircle (AGSClient, AGSPlayerClient, AGSLeaderboardsClient, AGSAchievementsClient): a sign-in service on its own state.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeaderboardScope
{
	GlobalDay,
	GlobalWeek,
	GlobalAllTime,
	FriendsAllTime
}

/// <summary>The stand-in's own state, set and read by tests: the device's player, the service, scores and achievements.</summary>
public static class GameCircleStandIn
{
	/// <summary>The player signed in on the device; null, as at the start: the service does not get ready.</summary>
	public static AGSPlayer player;
	public static bool serviceReady;
	/// <summary>The player's best score by leaderboard id; a submitted score lands here.</summary>
	public static Dictionary<string, long> scores = new Dictionary<string, long>();
	/// <summary>The player's achievement progress (0-100) by id; an update lands here.</summary>
	public static Dictionary<string, float> achievements = new Dictionary<string, float>();
	public static int achievementsOverlaysShown;
	public static int leaderboardsOverlaysShown;

	/// <summary>Back to the start: no player, service down, nothing kept.</summary>
	public static void Reset()
	{
		player = null;
		serviceReady = false;
		scores.Clear();
		achievements.Clear();
		achievementsOverlaysShown = 0;
		leaderboardsOverlaysShown = 0;
	}

	internal static bool signedIn
	{
		get { return serviceReady && player != null; }
	}
}

/// <summary>Receives the service's answers in the plugin; the stand-in answers through StandInCallbacks instead.</summary>
public class GameCircleManager : MonoBehaviour
{
}

public class AGSPlayer
{
	public string alias;
	public string playerId;
}

public class AGSAchievement
{
	public string id;
	/// <summary>0-100.</summary>
	public float progress;
}

/// <summary>The service; ready once a player is signed in on the device.</summary>
public static class AGSClient
{
	public static event Action ServiceReadyEvent;
	public static event Action<string> ServiceNotReadyEvent;

	public static bool IsServiceReady()
	{
		return GameCircleStandIn.serviceReady;
	}

	public static void Init(bool supportsLeaderboards, bool supportsAchievements, bool supportsWhispersync)
	{
		StandInCallbacks.Enqueue(delegate
		{
			if (GameCircleStandIn.player == null)
			{
				if (ServiceNotReadyEvent != null)
					ServiceNotReadyEvent("No player is signed in.");
				return;
			}
			GameCircleStandIn.serviceReady = true;
			if (ServiceReadyEvent != null)
				ServiceReadyEvent();
		});
	}
}

public static class AGSPlayerClient
{
	public static event Action<AGSPlayer> PlayerReceivedEvent;
	public static event Action<string> PlayerFailedEvent;

	public static void RequestLocalPlayer()
	{
		StandInCallbacks.Enqueue(delegate
		{
			if (!GameCircleStandIn.signedIn)
			{
				if (PlayerFailedEvent != null)
					PlayerFailedEvent("The service is not ready.");
			}
			else if (PlayerReceivedEvent != null)
				PlayerReceivedEvent(new AGSPlayer { alias = GameCircleStandIn.player.alias, playerId = GameCircleStandIn.player.playerId });
		});
	}
}

public static class AGSLeaderboardsClient
{
	public static event Action<string> SubmitScoreSucceededEvent;
	public static event Action<string, string> SubmitScoreFailedEvent;
	public static event Action<string, int, long> RequestLocalPlayerScoreSucceededEvent;
	public static event Action<string, string> RequestLocalPlayerScoreFailedEvent;

	/// <summary>Keeps the better of the old and the new score.</summary>
	public static void SubmitScore(string leaderboardId, long score)
	{
		StandInCallbacks.Enqueue(delegate
		{
			if (!GameCircleStandIn.signedIn)
			{
				if (SubmitScoreFailedEvent != null)
					SubmitScoreFailedEvent(leaderboardId, "The service is not ready.");
				return;
			}
			long best;
			if (!GameCircleStandIn.scores.TryGetValue(leaderboardId, out best) || score > best)
				GameCircleStandIn.scores[leaderboardId] = score;
			if (SubmitScoreSucceededEvent != null)
				SubmitScoreSucceededEvent(leaderboardId);
		});
	}

	/// <summary>The kept score, rank 1 as the only player known; fails when there is none.</summary>
	public static void RequestLocalPlayerScore(string leaderboardId, LeaderboardScope scope)
	{
		StandInCallbacks.Enqueue(delegate
		{
			long score;
			if (!GameCircleStandIn.signedIn || !GameCircleStandIn.scores.TryGetValue(leaderboardId, out score))
			{
				if (RequestLocalPlayerScoreFailedEvent != null)
					RequestLocalPlayerScoreFailedEvent(leaderboardId, "No score.");
			}
			else if (RequestLocalPlayerScoreSucceededEvent != null)
				RequestLocalPlayerScoreSucceededEvent(leaderboardId, 1, score);
		});
	}

	public static void ShowLeaderboardsOverlay()
	{
		GameCircleStandIn.leaderboardsOverlaysShown++;
	}
}

public static class AGSAchievementsClient
{
	public static event Action<List<AGSAchievement>> RequestAchievementsSucceededEvent;
	public static event Action<string> RequestAchievementsFailedEvent;

	public static void RequestAchievements()
	{
		StandInCallbacks.Enqueue(delegate
		{
			if (!GameCircleStandIn.signedIn)
			{
				if (RequestAchievementsFailedEvent != null)
					RequestAchievementsFailedEvent("The service is not ready.");
				return;
			}
			List<AGSAchievement> list = new List<AGSAchievement>();
			foreach (KeyValuePair<string, float> pair in GameCircleStandIn.achievements)
				list.Add(new AGSAchievement { id = pair.Key, progress = pair.Value });
			if (RequestAchievementsSucceededEvent != null)
				RequestAchievementsSucceededEvent(list);
		});
	}

	/// <summary>Keeps the higher progress; ignored while the service is down.</summary>
	public static void UpdateAchievementProgress(string achievementId, float progress)
	{
		StandInCallbacks.Enqueue(delegate
		{
			float old;
			if (GameCircleStandIn.signedIn && (!GameCircleStandIn.achievements.TryGetValue(achievementId, out old) || progress > old))
				GameCircleStandIn.achievements[achievementId] = progress;
		});
	}

	public static void ShowAchievementsOverlay()
	{
		GameCircleStandIn.achievementsOverlaysShown++;
	}
}
