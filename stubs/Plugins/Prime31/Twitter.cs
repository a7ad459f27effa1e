// Stands in for Prime31's Twitter plugin for Android (TwitterAndroid, TwitterManager): a sign-in service on its own state.
using System;
using System.Collections.Generic;

/// <summary>The stand-in's own state, set and read by tests: the device's account, whether it is logged in, the tweets sent.</summary>
public static class TwitterStandIn
{
	/// <summary>A status update the game posted, with the PNG it attached or null.</summary>
	public class Tweet
	{
		public string status;
		public byte[] image;
	}

	/// <summary>Screen name of the account the login dialog signs in with; null, as at the start: login fails.</summary>
	public static string screenName;
	public static bool loggedIn;
	public static List<Tweet> tweets = new List<Tweet>();

	/// <summary>Back to the start: no account, logged out, nothing posted.</summary>
	public static void Reset()
	{
		screenName = null;
		loggedIn = false;
		tweets.Clear();
	}
}

/// <summary>The plugin's calls; the login answers through TwitterManager on the next frame.</summary>
public static class TwitterAndroid
{
	public static void init(string consumerKey, string consumerSecret)
	{
	}

	public static bool isLoggedIn()
	{
		return TwitterStandIn.loggedIn;
	}

	/// <summary>Logs the device's account in; without one the login fails.</summary>
	public static void showLoginDialog()
	{
		StandInCallbacks.Enqueue(delegate
		{
			if (TwitterStandIn.screenName == null)
			{
				TwitterManager.OnLoginFailed("The user cancelled the login.");
				return;
			}
			TwitterStandIn.loggedIn = true;
			TwitterManager.OnLoginSucceeded(TwitterStandIn.screenName);
		});
	}

	public static void postStatusUpdate(string status)
	{
		postStatusUpdate(status, null);
	}

	/// <summary>Recorded only while logged in.</summary>
	public static void postStatusUpdate(string status, byte[] fileBytes)
	{
		if (TwitterStandIn.loggedIn)
			TwitterStandIn.tweets.Add(new TwitterStandIn.Tweet { status = status, image = fileBytes });
	}
}

/// <summary>The plugin's events.</summary>
public static class TwitterManager
{
	public static event Action<string> loginSucceededEvent;
	public static event Action<string> loginFailedEvent;

	internal static void OnLoginSucceeded(string screenName)
	{
		if (loginSucceededEvent != null)
			loginSucceededEvent(screenName);
	}

	internal static void OnLoginFailed(string error)
	{
		if (loginFailedEvent != null)
			loginFailedEvent(error);
	}
}
