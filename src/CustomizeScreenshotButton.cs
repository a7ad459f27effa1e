/*
 * Takes a screenshot on click with the UI camera limited to the Screenshot layer, saves it as a
 * PNG, then shares it or copies it to the photo album. CaptureScreenshot renders the given cameras
 * in order into one temporary texture and reads it back, so later cameras draw over earlier ones.
 */
using UnityEngine;

public class CustomizeScreenshotButton : MenuElement
{
    public void OnClick()
	{
        Camera uiCamera = NGUITools.FindCameraForLayer(MainController.instance.GetUILayer());
        
        var originalMask = uiCamera.cullingMask;
        int screenshotLayer = LayerMask.NameToLayer("Screenshot");
        // Culls every layer except Screenshot; the original mask is restored right after the
        // capture.
        uiCamera.cullingMask = 1 << screenshotLayer ;
        
        // The main camera renders first so the UI camera's layer lands on top of it.
        var cameras = new Camera[] {Camera.main, uiCamera};

        string screenshotPath = MainController.instance.platform.GetScreenshotPath("temp/screenshot.png");
        
        // Capture the screenshot.
        CaptureScreenshotToPath(cameras, screenshotPath);
        
        uiCamera.cullingMask = originalMask;
        
        if (ShareSheet.IsSupported()) {
			ShareSheet.shareItems(new string[] {screenshotPath});
		} else {
            MainController.instance.platform.CopyImageToPhotoAlbum(screenshotPath, "Super Penguins");
        }
    
        Utils.CameraUtils.FadeCamera(0.5f, Color.white);
    }
    
    public Texture2D CaptureScreenshot(Camera[] cameras)
    {
        // The 24 is the depth buffer size in bits.
        RenderTexture renderTexture = RenderTexture.GetTemporary(Screen.width, Screen.height, 24);
        foreach (Camera camera in cameras) {
            camera.targetTexture = renderTexture;
            camera.Render();
            camera.targetTexture = null;
        }
        
        RenderTexture.active = renderTexture;
        
        Texture2D screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0); 
        screenShot.Apply();
        
        RenderTexture.active = null;
        // The caller owns the returned texture; CaptureScreenshotToPath destroys it after
        // encoding.
        RenderTexture.ReleaseTemporary(renderTexture);
        
        return screenShot;
    }

    public void CaptureScreenshotToPath(Camera[] cameras, string path)
    {
        Texture2D screenShot = CaptureScreenshot(cameras);
        var pngData = screenShot.EncodeToPNG();
        System.IO.File.WriteAllBytes(path, pngData);
        Destroy(screenShot);
    }
}
