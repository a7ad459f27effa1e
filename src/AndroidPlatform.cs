/*
 * Android version of the platform layer. Review prompts, web views, progress dialogs, alerts,
 * gallery saves and image scaling go to EtceteraAndroid, and store pages open through
 * Application.OpenURL.
 */
using System.IO;
using Utils;

public class AndroidPlatform : BasePlatform
{
	static string ASK_FOR_REVIEW_BASE_URL = "market://details?id=";
	
	public override void AskForReview(int launchCount, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, string iTunesUrl, string appPackageName)
	{
		// The iTunesUrl and appPackageName arguments are not used here.
		EtceteraAndroid.askForReview (launchCount, hoursUntilFirstPrompt, hoursBetweenPrompts, title, message, false);
	}
	
	public override void OpenAskForReviewPage(string iTuneAppId, string appPackageName)
	{
		UnityEngine.Application.OpenURL (ASK_FOR_REVIEW_BASE_URL + appPackageName);
	}

	public override void OpenAppPage (AppID appID)
	{
		// The AppID must have a GOOGLE_PLAY entry, or the dictionary lookup throws
		// KeyNotFoundException.
		UnityEngine.Application.OpenURL(ASK_FOR_REVIEW_BASE_URL + appID.ids[AppStoreIDType.GOOGLE_PLAY]);
	}
	
	public override void CopyImageToPhotoAlbum (string path, string title)
	{
		string directoryPath = UnityEngine.Application.persistentDataPath + "/" + title;
		if(!Directory.Exists(directoryPath))
		{
			Directory.CreateDirectory(directoryPath);
		}
		
		string [] filePaths = Directory.GetFiles(directoryPath);
		// Copies are numbered by how many files the folder already holds, so with three files
		// present the copy is named screenshot3.png.
		string filePath = Path.Combine(directoryPath, "screenshot" + filePaths.Length + ".png");

		File.Copy(path, filePath);

		EtceteraAndroid.saveImageToGallery (filePath, string.Empty);
	}

	public override void ShowWebPage (string url)
	{
		EtceteraAndroid.showWebView (url);
	}

	public override bool SupportNativeLoadingAnimation ()
	{
		return false;
	}
	
	public override void ShowNativeLoadingAnimation (string message)
	{
		if (message == null) {
			message = string.Empty;
		}

		EtceteraAndroid.showProgressDialog (string.Empty, message);
	}
	
	public override void HideNativeLoadingAnimation ()
	{
		EtceteraAndroid.hideProgressDialog ();
	}

	public override void showNativeAlert (string title, string message, string[] buttons)
	{
		if (title == null) {
			title = string.Empty;
		}
		if (message == null) {
			message = string.Empty;
		}

		// With no buttons nothing is shown, and with more than two buttons only the first two are
		// used.
		if (buttons.Length > 0) {
			if (buttons.Length == 1) {
				EtceteraAndroid.showAlert (title, message, buttons[0]);
			} else {
				EtceteraAndroid.showAlert (title, message, buttons[0], buttons[1]);
			}
		}
	}
	
	protected override bool UseFileNameInCaptureScreenshot ()
	{
		// Makes BasePlatform.CaptureScreenshot pass the bare file name instead of the full path.
		return true;
	}
	
	public override bool SupportScreenshotResizing ()
	{
		return true;
	}
	
	public override void ResizeScreenshot (string filePath, int width, int height, float scale)
	{
		// Only scale is applied; width and height are ignored.
		EtceteraAndroid.scaleImageAtPath (filePath, scale);
	}
}
