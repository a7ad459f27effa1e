/*
 * Posts the share menu's screenshot and caption to Facebook, leaving the menu at once while the
 * post waits for the screenshot texture.
 */
using UnityEngine;
using System.Collections;

public class FacebookPostButton : MenuElement 
{
	public ShareMenu shareMenu;

	public override void Start()
	{
		base.Start();

		shareMenu = menuBase as ShareMenu;
	}

	void OnClick()
	{
		// Started on the main controller so the post keeps running after going back deactivates
		// this menu.
		MainController.instance.StartCoroutine(PostScreenshot());
		menuBase.BackToPreviousMenu();
	}
	
	IEnumerator PostScreenshot()
	{
		yield return MainController.instance.StartCoroutine(shareMenu.WaitUntilScreenshotTextureExists());

		FacebookAccess.PostImage(shareMenu.screenshotTexture.EncodeToPNG(), shareMenu.GetCaption(), null);
		AnalyticsManager.LogEvent("ScreenshotFacebookShared");
	}
}
