using System;
using System.Collections.Generic;

/// <summary>
/// Queues the interstitial ads of ad config groups, shows the first one ready and remembers when
/// an ad was last shown.
/// </summary>
public static class InterstitialAdManager
{
	private class QueuedAd
	{
		public InterstitialAd ad;
		public bool preloadable;
	}

	private static List<QueuedAd> queue = new List<QueuedAd>();

	private static DateTime lastDisplayTime = DateTime.MinValue;

	/// <summary>
	/// Queues and loads the group's ads for this platform; ads not preloadable leave the queue
	/// when a run starts.
	/// </summary>
	public static void PreloadInterstitialAd(int adConfigGroupId, bool preloadable)
	{
		AdConfigGroupDescription group = DescriptionDatabase.FindDescription<AdConfigGroupDescription>(adConfigGroupId);
		if(group == null)
		{
			return;
		}
		foreach(InterstitialAd ad in group.CreateInterstitialAds())
		{
			QueuedAd queuedAd = new QueuedAd();
			queuedAd.ad = ad;
			queuedAd.preloadable = preloadable;
			queue.Add(queuedAd);
			ad.Load();
		}
	}

	public static bool IsReadyToShow()
	{
		return FindReadyAd() != null;
	}

	/// <summary>
	/// Shows the first ready ad, if any, and takes it from the queue.
	/// </summary>
	public static void Show()
	{
		QueuedAd queuedAd = FindReadyAd();
		if(queuedAd != null)
		{
			queue.Remove(queuedAd);
			queuedAd.ad.Show();
			SetLastDisplayTime(DateTime.Now);
		}
	}

	public static void SetLastDisplayTime(DateTime time)
	{
		lastDisplayTime = time;
	}

	public static double MinutesSinceLastDisplayedAd()
	{
		return (DateTime.Now - lastDisplayTime).TotalMinutes;
	}

	public static void RemoveNonPreloadableAdsInQueue()
	{
		queue.RemoveAll(queuedAd => !queuedAd.preloadable);
	}

	private static QueuedAd FindReadyAd()
	{
		foreach(QueuedAd queuedAd in queue)
		{
			if(queuedAd.ad.IsReady())
			{
				return queuedAd;
			}
		}
		return null;
	}
}
