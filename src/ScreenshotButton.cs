/*
 * Shares or saves the game over screenshot: where a native share sheet exists, it captures the
 * screenshot and opens the sheet with the image path and a distance caption. Otherwise it saves
 * the picture to the photo album, hides the button and logs the photo.
 */
using UnityEngine;
using System.Collections;


public class ScreenshotButton : MenuElement
{
	GameOverMenu gameOverMenu;
	
	public override void Start()
	{
		base.Start();
		
		gameOverMenu = menuBase as GameOverMenu;
	}
	
	public void OnClick()
	{
		// The button is disabled while a share sheet is being prepared, so repeated taps do
		// nothing.
		if (enabled)
		{		
			if (ShareSheet.IsSupported())
			{
				// Started on MainGame so it keeps running if this object is deactivated.
				MainGame.instance.StartCoroutine(ShowShareSheet());
			}
			else
			{
				MainGame.instance.StartCoroutine(gameOverMenu.CaptureScreenShotToAlbum());
				
				gameObject.SetActive(false);

				AnalyticsManager.LogEvent("PhotoTaken");
			}
		}
	}
	
	IEnumerator ShowShareSheet()
	{
		enabled = false;
		UIButtonSound buttonSound = GetComponent<UIButtonSound>();
		if (buttonSound != null)
		{
			// The click sound is muted along with the button.
			buttonSound.enabled = false;
		}
		
		yield return MainGame.instance.StartCoroutine(gameOverMenu.CaptureScreenShot());
		
		if (gameOverMenu != null)
		{
			ShareSheet.shareItems(new string[]{gameOverMenu.screenshotPath, CreateDefaultCaption() + " " + Utils.LocalizationUtils.Get("FacebookPostAttachedURL")}, new string[]{"com.apple.UIKit.activity.PostToFacebook"});
			enabled = true;
		}
	}
	
	string CreateDefaultCaption()
	{
		Utils.LocalizationUtils.SetReplacementText("distance", Mathf.FloorToInt(MainGame.instance.distance).ToString());
		return Utils.LocalizationUtils.Get("Default Facebook Caption");
	}
}
