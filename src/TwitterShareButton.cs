/*
 * Starts a Twitter share from the game over menu: after capturing the screenshot it opens the
 * native tweet composer with a distance caption and link when available, or else the in-game share
 * menu with that caption filled in. Each path logs its screen to analytics, and composer results
 * are logged as success or failure.
 */
using UnityEngine;
using System.Collections;

public class TwitterShareButton : MenuElement 
{
	public ShareMenu shareMenu;
	public GameOverMenu gameOverMenu;
	
	public override void Start() 
	{
		base.Start();
		gameOverMenu = menuBase as GameOverMenu;
	}

	void OnClick()
	{
		if (TwitterAccess.IsTweetSheetSupported() && TwitterAccess.CanUserTweet())
		{
			MainController.instance.StartCoroutine(ShowTweetComposer());
		}
		else
		{
			MainController.instance.StartCoroutine(ShowShareMenu());
		}		
	}
	
	IEnumerator ShowTweetComposer()
	{
		yield return MainController.instance.StartCoroutine(gameOverMenu.CaptureScreenShot());
		
		// Remove-then-add keeps one handler if the composer is opened more than once.
		TwitterAccess.tweetSheetCompleted -= OnTweetSheetCompleted;
		TwitterAccess.tweetSheetCompleted += OnTweetSheetCompleted;
		
		TwitterAccess.ShowTweetComposer(CreateDefaultCaption(), gameOverMenu.screenshotPath, Utils.LocalizationUtils.Get("TwitterPostAttachedURL"));
		
		AnalyticsManager.LogScreen("Share Screenshot Twitter Composer");
	}
	
	void OnTweetSheetCompleted(bool success)
	{
		// Unsubscribes on the first result, so each composer is logged once.
		TwitterAccess.tweetSheetCompleted -= OnTweetSheetCompleted;
		if (success)
		{
			AnalyticsManager.LogEvent("ScreenshotTweetSheetSuccess");
		}
		else
		{
			AnalyticsManager.LogEvent("ScreenshotTweetSheetFailed");
		}
	}
	
	IEnumerator ShowShareMenu()
	{		
		yield return MainController.instance.StartCoroutine(gameOverMenu.CaptureScreenShot());
		
		menuBase.ActivateNextMenu(shareMenu);
		// The caption starts filled with the default distance text, ready to edit.
		shareMenu.SetCaption(CreateDefaultCaption());
		
		AnalyticsManager.LogScreen("Share Screenshot Twitter Popup");
	}
	
	string CreateDefaultCaption()
	{
		// Sets the distance replacement, floored to whole metres, before fetching the localized
		// caption.
		Utils.LocalizationUtils.SetReplacementText("distance", Mathf.FloorToInt(MainGame.instance.distance).ToString());
		return Utils.LocalizationUtils.Get("Default Twitter Caption");
	}
}
