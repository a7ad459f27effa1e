/*
 * Posts the share menu's caption and screenshot to Twitter, first showing an OAuth login dialog
 * when not logged in and posting once that login succeeds.
 */
using UnityEngine;

public class TwitterPostButton : MenuElement
{
	public ShareMenu shareMenu;
	
	public override void Start()
	{
		base.Start();
		shareMenu = menuBase as ShareMenu;
	}
	
	void OnClick()
	{
		if (TwitterAccess.IsLoggedIn())
		{
			PostMessage();
		}
		else
		{
			// Each handler removes both subscriptions, so either outcome of the login attempt
			// leaves none behind.
			TwitterAccess.twitterLoginFailed += LoginFailed;
			TwitterAccess.twitterLogin += LoggedIn;
			
			TwitterAccess.ShowOauthLoginDialog();
		}
	}
	
	void PostMessage()
	{
		TwitterAccess.PostStatusUpdate(shareMenu.GetCaption(), shareMenu.gameOverMenu.screenshotPath, shareMenu.screenshotTexture);
		// Leaves the share menu right after the post is requested, without waiting for its result.
		menuBase.BackToPreviousMenu();
		
		AnalyticsManager.LogEvent("ScreenshotTwitterShared");
	}
	
	void LoggedIn()
	{
		RemoveLoginEvents();
		PostMessage();
	}
	
	void LoginFailed(string message)
	{
		RemoveLoginEvents();
	}
	
	void RemoveLoginEvents()
	{
		TwitterAccess.twitterLogin -= LoggedIn;
		TwitterAccess.twitterLoginFailed -= LoginFailed;
	}
}
