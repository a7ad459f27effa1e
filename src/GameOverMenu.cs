/*
 * Captures the game over screen to a file once per menu instance, hiding chosen objects and
 * showing a photo layout for that frame, then waits for the file to finish writing. Saving to the
 * photo album and loading the file into a texture both build on that capture, and the loaded
 * texture is kept and destroyed with the menu. Share buttons and the share menu use the same path.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class GameOverMenu : MenuBase 
{
	public GameObject photoLayout;
	public GameObject[] hideGameObjects;
	
	string screenshotFileName = "temp/screenshot.png";
	/// <summary>
	/// Set before capturing starts, so later calls skip the capture and only wait for the file.
	/// </summary>
	bool screenshotCaptured = false;
	
	public string screenshotPath;
	public Texture2D screenshotTexture;
	
	public void Start()
	{
		// The path is resolved here, so the capture helpers rely on Start having run.
		screenshotPath = MainController.instance.platform.GetScreenshotPath(screenshotFileName);
	}
	
	void OnEnable()
	{
		animation.Play();
	}

	public IEnumerator CaptureScreenShot()
	{
		if (!screenshotCaptured)
		{
			screenshotCaptured = true;
			
			foreach (GameObject hideGameObject in hideGameObjects)
			{
				hideGameObject.SetActive(false);
			}
			photoLayout.SetActive(true);
			
			// Lets the frame render with the layout swapped before the capture is requested.
			yield return new WaitForEndOfFrame();
			MainController.instance.platform.CaptureScreenshot(screenshotFileName);
			
			photoLayout.SetActive(false);
			foreach (GameObject hideGameObject in hideGameObjects)
			{
				hideGameObject.SetActive(true);
			}
		}
		
		// Runs on every call, so a repeat caller also waits until the file exists.
		yield return MainController.instance.StartCoroutine(WaitForScreenshotToExist());
	}
	
	public IEnumerator CaptureScreenShotToAlbum()
	{
		yield return MainController.instance.StartCoroutine(CaptureScreenShot());
		
		MainController.instance.platform.CopyImageToPhotoAlbum(screenshotPath, "Super Penguins");
		
		yield return new WaitForEndOfFrame();
		
		MainController.instance.platform.showNativeAlert(null, Utils.LocalizationUtils.Get("ScreenshotSavedToPhotoAlbum"), new string[]{Utils.LocalizationUtils.Get("OK")});
	}
	
	public IEnumerator CaptureScreenShotToTexture(Material material)
	{
		yield return MainController.instance.StartCoroutine(CaptureScreenShot());
		
		// Loaded from the file once; later calls reuse the same texture.
		if (screenshotTexture == null)
		{
			WWW www = new WWW("file://" + screenshotPath);
			yield return www;
			
			screenshotTexture = www.texture;
			www.Dispose();
		}
		
		material.mainTexture = screenshotTexture;
	}
	
	public IEnumerator WaitForScreenshotToExist()
	{
		// Wait until the screenshot exists and it is not being modified any more
		int frame = 0;
		int framesToWaitFor = 300; // Default 30 fps framerate
		if (Application.targetFrameRate > 15)
		{
			// E.g. a target of 60 fps gives 1800 frames; at 15 or below, including Unity's default
			// of -1, 300 frames are used.
			framesToWaitFor = 30 * Application.targetFrameRate; // = 30 seconds
		}
		
		while (!File.Exists(screenshotPath) && frame < framesToWaitFor)
		{
			yield return null;
			frame++;
		}
		
		long size = 0;
		// Ends once two polls a frame apart read the same size; size starts at 0, so an existing
		// empty file ends it at once.
		while(true)
		{
			FileInfo info = new FileInfo(screenshotPath);
			if (info.Exists)
			{
				if (size == info.Length)
				{
					break;
				}
				size = info.Length;
			}
			yield return null;
		}
	}
	
	void OnDestroy()
	{
		// The menu owns the texture loaded in CaptureScreenShotToTexture, so it is destroyed here.
		if (screenshotTexture != null)
		{
			Destroy(screenshotTexture);
		}
	}
}
