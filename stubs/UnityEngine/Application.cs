// Stands in for Unity's engine (part: Application and Screen).
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		WP8Player = 21
	}

	public enum SystemLanguage
	{
		Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
		Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
		Greek = 16, Hebrew = 17, Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22,
		Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
		Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
		Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
	}

	/// <summary>The running app: its data folder (chosen by the host), platform, language; opened URLs and Quit are recorded in EngineHost.</summary>
	public static class Application
	{
		internal static string persistentDataPathValue;

		public static string persistentDataPath
		{
			get
			{
				if (persistentDataPathValue == null)
				{
					persistentDataPathValue = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn");
					Directory.CreateDirectory(persistentDataPathValue);
				}
				return persistentDataPathValue;
			}
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;

		public static int targetFrameRate { get; set; } = -1;

		public static bool isPlaying
		{
			get { return true; }
		}

		public static void OpenURL(string url)
		{
			EngineHost.openedUrls.Add(url);
		}

		public static void Quit()
		{
			EngineHost.quitCalled = true;
		}

		/// <summary>Writes a blank PNG of the screen's size; a relative name goes under persistentDataPath.</summary>
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
			Texture2D blank = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
			File.WriteAllBytes(path, blank.EncodeToPNG());
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	/// <summary>The screen: its size is set by the host (960x640 by default).</summary>
	public static class Screen
	{
		public static int width { get; internal set; } = 960;
		public static int height { get; internal set; } = 640;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}
}
