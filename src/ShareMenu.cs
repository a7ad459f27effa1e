/*
 * Shows the game over screenshot as a texture on a renderer, scaled to its aspect ratio, and holds
 * the editable caption that the post buttons read. Posting code waits on
 * WaitUntilScreenshotTextureExists, which ends once SetScreenshot has stored the texture.
 */
using UnityEngine;
using System.Collections;

public class ShareMenu : MenuBase
{
	public GameOverMenu gameOverMenu;
	public UIInput captionInput;
	
	public Texture2D screenshotTexture;
	public Renderer screenshotRenderer;
	
	void Start()
	{
		StartCoroutine(SetScreenshot());
	}
	
	IEnumerator SetScreenshot()
	{
		yield return StartCoroutine(gameOverMenu.CaptureScreenShotToTexture(screenshotRenderer.material));
		
		screenshotTexture = screenshotRenderer.material.mainTexture as Texture2D;
		ScaleToFitTextureAspectRatio(screenshotRenderer.transform, screenshotTexture);
	}
	
	void ScaleToFitTextureAspectRatio(Transform transformToScale, Texture texture)
	{
		Vector3 scale = transformToScale.localScale;
		// Only z changes, taken from x: e.g. x 2 with a 1136 by 640 texture gives z 2 * 640 /
		// 1136, about 1.13.
		scale.z = scale.x * texture.height / texture.width;
		transformToScale.localScale = scale;
	}
	
	public IEnumerator WaitUntilScreenshotTextureExists()
	{
		while (screenshotTexture == null)
		{
			yield return null;
		}
	}
	
	public string GetCaption()
	{
		return captionInput.text;
	}
	
	public void SetCaption(string captionText)
	{
		captionInput.text = captionText;
	}
	
	public void SetDefaultCaption(string defaultText)
	{
		captionInput.defaultText = defaultText;
	}
}
