/*
 * Static front for Twitter features that forwards each call to a single TwitterAccessBase
 * instance, created as TwitterAccessAndroid. Results travel the other way: the platform class
 * calls OnTwitterLogin or OnTwitterLoginFailed, which raise the static events only when a handler
 * is attached.
 */
using System;
using UnityEngine;

public class TwitterAccess {

	public static event Action twitterLogin;
	public static event Action<string> twitterLoginFailed;
	public static event Action<bool> tweetSheetCompleted;

	public static TwitterAccessBase twitterAccess;

	/// <summary>
	/// Runs before the first use of any member. By then twitterAccess is set, and its constructor
	/// has subscribed to TwitterManager's login events.
	/// </summary>
	static TwitterAccess() {
		twitterAccess = new TwitterAccessAndroid ();
	}

	public static void OnTwitterLogin() {
		if (twitterLogin != null) {
			twitterLogin();
		}
	}

	public static void OnTwitterLoginFailed (string message) {
		if (twitterLoginFailed != null) {
			twitterLoginFailed(message);
		}
	}

	public static void OnTweetSheetCompleted(bool success) {
		if (tweetSheetCompleted != null) {
			tweetSheetCompleted(success);
		}
	}

	public static bool IsSupported () {
		return twitterAccess.IsSupported ();
	}

	public static void Initialize(string consumerKey, string consumerSecret) {
		twitterAccess.Initialize (consumerKey, consumerSecret);
	}

	public static bool IsInitialized() {
		return twitterAccess.IsInitialized ();
	}

	public static bool IsLoggedIn() {
		return twitterAccess.IsLoggedIn ();
	}

	public static void ShowOauthLoginDialog() {
		twitterAccess.ShowOauthLoginDialog ();
	}

	public static bool IsTweetSheetSupported() {
		return twitterAccess.IsTweetSheetSupported ();
	}

	public static bool CanUserTweet() {
		return twitterAccess.CanUserTweet ();
	}

	public static void ShowTweetComposer(string status, string pathToImage, string url) {
		twitterAccess.ShowTweetComposer (status, pathToImage, url);
	}

	public static void PostStatusUpdate(string status, string pathToImage, Texture2D imageTexture) {
		twitterAccess.PostStatusUpdate (status, pathToImage, imageTexture);
	}
}
