// Stands in for Prime31's Etcetera plugin for Android (EtceteraAndroid): device UI, recorded for tests to read.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>The stand-in's own record of what the device showed.</summary>
public static class EtceteraStandIn
{
	/// <summary>A native alert or review prompt: its title, message and buttons.</summary>
	public class Alert
	{
		public string title;
		public string message;
		public string[] buttons;
	}

	public static List<Alert> alerts = new List<Alert>();
	/// <summary>The review prompts asked for (the plugin's launch and hour thresholds are not kept).</summary>
	public static List<Alert> reviewPrompts = new List<Alert>();
	/// <summary>Urls shown in the web view.</summary>
	public static List<string> webViews = new List<string>();
	public static bool progressDialogShown;
	public static string progressDialogMessage;
	/// <summary>Paths of the copies saved to the gallery, under persistentDataPath/Gallery.</summary>
	public static List<string> gallery = new List<string>();
	/// <summary>Paths of the images asked to be scaled; the files stay as they are.</summary>
	public static List<string> scaledImages = new List<string>();

	/// <summary>Back to the start: nothing shown.</summary>
	public static void Reset()
	{
		alerts.Clear();
		reviewPrompts.Clear();
		webViews.Clear();
		progressDialogShown = false;
		progressDialogMessage = null;
		gallery.Clear();
		scaledImages.Clear();
	}
}

/// <summary>The plugin's calls, recorded in EtceteraStandIn.</summary>
public static class EtceteraAndroid
{
	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
	{
		EtceteraStandIn.reviewPrompts.Add(new EtceteraStandIn.Alert { title = title, message = message });
	}

	/// <summary>Copies the image into the gallery folder; false when there is no such file.</summary>
	public static bool saveImageToGallery(string pathToPhoto, string title)
	{
		if (!File.Exists(pathToPhoto))
			return false;
		string folder = Path.Combine(Application.persistentDataPath, "Gallery");
		Directory.CreateDirectory(folder);
		string copy = Path.Combine(folder, Directory.GetFiles(folder).Length + "_" + Path.GetFileName(pathToPhoto));
		File.Copy(pathToPhoto, copy);
		EtceteraStandIn.gallery.Add(copy);
		return true;
	}

	public static void showWebView(string url)
	{
		EtceteraStandIn.webViews.Add(url);
	}

	public static void showProgressDialog(string title, string message)
	{
		EtceteraStandIn.progressDialogShown = true;
		EtceteraStandIn.progressDialogMessage = message;
	}

	public static void hideProgressDialog()
	{
		EtceteraStandIn.progressDialogShown = false;
	}

	public static void showAlert(string title, string message, string positiveButton)
	{
		EtceteraStandIn.alerts.Add(new EtceteraStandIn.Alert { title = title, message = message, buttons = new string[] { positiveButton } });
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		EtceteraStandIn.alerts.Add(new EtceteraStandIn.Alert { title = title, message = message, buttons = new string[] { positiveButton, negativeButton } });
	}

	/// <summary>Recorded only; the file is not rescaled.</summary>
	public static void scaleImageAtPath(string filePath, float scale)
	{
		EtceteraStandIn.scaledImages.Add(filePath);
	}
}
