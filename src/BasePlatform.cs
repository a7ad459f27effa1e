/*
 * Default platform layer with overridable hooks for store reviews, screenshots, native dialogs and
 * alerts. Most hooks do nothing here. Language lookup, screenshot capture, web pages and directory
 * deletion have working defaults built on Unity and System.IO. CreatePlatform picks the concrete
 * subclass.
 */
using System.IO;
using UnityEngine;

public abstract class BasePlatform
{
	public static BasePlatform CreatePlatform()
	{
		// Returns an AndroidPlatform whatever the runtime platform is.
		return new AndroidPlatform ();
	}
	
	public virtual string GetCurrentLanguage()
	{
		SystemLanguage systemLanguage = Application.systemLanguage;
		if(systemLanguage == SystemLanguage.Unknown)
		{
			return null;
		}
		else
		{
			// Returns the enum name, such as "English", and returns null when Unity reports
			// Unknown.
			return systemLanguage.ToString();
		}
	}
	
	public virtual void AskForReview(int launchCount, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, string iTunesAppId, string appPackageName)
	{
		// override this if you want to show ask for review alert
	}

	public virtual void OpenAskForReviewPage(string iTuneAppId, string appPackageName)
	{
		// override this if you want to show ask for review alert
	}
	
	public virtual void OpenAppPage(AppID appID)
	{

	}

	public virtual void CaptureScreenshotToPhotoAlbum()
	{
	}

	public virtual string GetScreenshotPath (string fileName)
	{
		return Application.persistentDataPath + "/" + fileName;
	}

	/// <summary>
	/// Removing any earlier file at this path first means a file found there afterwards comes from
	/// this capture.
	/// </summary>
	public virtual void CaptureScreenshot(string fileName)
	{
		string screenshotPath = GetScreenshotPath (fileName);
		if(File.Exists(screenshotPath))
		{
			File.Delete(screenshotPath);
		}

		if (UseFileNameInCaptureScreenshot ()) {
			Application.CaptureScreenshot(fileName);
		} else {
			Application.CaptureScreenshot(screenshotPath);
		}
	}

	protected virtual bool UseFileNameInCaptureScreenshot()
	{
		return false;
	}
	
	public virtual void CopyImageToPhotoAlbum(string path, string title)
	{
		// override this method to implement
	}
	
	public virtual void ShowWebPage(string url)
	{
		Application.OpenURL(url);
	}
	
	public virtual void DeleteDirectory (string path, bool recreate)
	{
		// Deletes recursively. With recreate set, an empty directory exists afterwards even if
		// none existed before.
		if (Directory.Exists (path)) {
			Directory.Delete (path, true);
		}
		
		if (recreate) {
			Directory.CreateDirectory (path);
		}
	}
	
	public virtual bool SupportNativeLoadingAnimation()
	{
		return false;
	}
	
	public virtual bool IsNativeLoadingAnimationBlocking()
	{
		return true;
	}
	
	public virtual void ShowNativeLoadingAnimation(string message)
	{
		// override this method to implement
	}

	public virtual void HideNativeLoadingAnimation()
	{
		// override this method to implement
	}

	public virtual void showNativeAlert(string title, string message, string [] buttons)
	{
		// override this method to implement
	}
	
	public virtual bool SupportScreenshotResizing()
	{
		return false;
	}
	
	public virtual void ResizeScreenshot(string filePath, int width, int height, float scale)
	{
		// override this to implement
	}
}
