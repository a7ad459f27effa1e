/*
 * Starts a Facebook share from the game over menu: it captures a screenshot first, then opens the
 * native composer when it is supported and usable, otherwise the in-game share menu. Both paths
 * run as coroutines on the main controller so they continue if this menu is switched off, and each
 * logs its screen to analytics.
 */
using UnityEngine;
using System.Collections;

public class FacebookShareButton : MenuElement 
{
	public ShareMenu shareMenu;
	public GameOverMenu gameOverMenu;
	
	public override void Start() 
	{
		base.Start();

		// This button must sit under a GameOverMenu; under any other menu the cast gives null.
		gameOverMenu = menuBase as GameOverMenu;
	}

	void OnClick()
	{
		if (FacebookAccess.IsFacebookComposerSupported() && FacebookAccess.CanUserUseFacebookComposer())
		{
			MainController.instance.StartCoroutine(ShowFacebookComposer());
		}
		else
		{
			MainController.instance.StartCoroutine(ShowShareMenu());
		}		
	}
	
	IEnumerator ShowFacebookComposer()
	{
		yield return MainController.instance.StartCoroutine(gameOverMenu.CaptureScreenShot());
		
		// Removing before adding keeps a single subscription even if the button is tapped several
		// times.
		FacebookAccess.facebookComposerCompletedEvent -= OnFacebookComposerCompletedEvent;
		FacebookAccess.facebookComposerCompletedEvent += OnFacebookComposerCompletedEvent;
		
		FacebookAccess.ShowFacebookComposer(null, gameOverMenu.screenshotPath, null);
		
		AnalyticsManager.LogScreen("Share Screenshot Facebook Composer");
	}
	
	void OnFacebookComposerCompletedEvent(bool success)
	{
		// Unsubscribes on the first result, so each opened composer is logged once as success or
		// failure.
		FacebookAccess.facebookComposerCompletedEvent -= OnFacebookComposerCompletedEvent;
		if (success)
		{
			AnalyticsManager.LogEvent("ScreenshotFacebookComposerSuccess");
		}
		else
		{
			AnalyticsManager.LogEvent("ScreenshotFacebookComposerFailed");
		}
	}
	
	IEnumerator ShowShareMenu()
	{
		yield return MainController.instance.StartCoroutine(gameOverMenu.CaptureScreenShot());
		
		menuBase.ActivateNextMenu(shareMenu);

		shareMenu.SetDefaultCaption(Utils.LocalizationUtils.Get("Say something..."));
		// The caption is set to null after the placeholder text, so the field starts with no typed
		// caption.
		shareMenu.SetCaption(null);
		
		AnalyticsManager.LogScreen("Share Screenshot Facebook Popup");
	}
	
	string CreateDefaultCaption()
	{
		Utils.LocalizationUtils.SetReplacementText("distance", Mathf.FloorToInt(MainGame.instance.distance).ToString());
		return Utils.LocalizationUtils.Get("Default Facebook Caption");
	}
}
