/*
 * Checks the main menu scene end to end: settings persistence, language switching, scene
 * navigation, interstitial ad timing, what's-new menus and studio links. RegisterMainMenuScene
 * describes the scene prefab with its music and menu tree. LaunchToMainMenu resets and launches
 * the game on a data folder, then shows that scene. ShowScene changes the root scene, steps one
 * frame and finds the loaded root by name. Click sends OnClick to a child and steps a frame so its
 * effects land. Relaunching on the same data folder checks which choices were saved.
 */
using System;
using System.Reflection;
using UnityEngine;
using Utils;
using Xunit;

public class MainMenuTests
{
	/// <summary>
	/// What the main menu scene holds: its music, and under its UI controller the main menu with
	/// its buttons, the settings menu (music, sound, languages), the what's-new menu and the
	/// studio menu (Facebook, website, rate).
	/// </summary>
	static GameObject RegisterMainMenuScene()
	{
		GameObject scene = TestGame.RegisterPrefab("Scenes/MainMenuScene");
		GameObject music = TestGame.Child(scene, "Music");
		// The music tag is how the audio code finds the scene's music to mute it.
		music.tag = AudioUtils.MUSIC_TAG;
		music.AddComponent<AudioSource>().clip = new AudioClip();
		MainMenuScene mainMenuScene = scene.AddComponent<MainMenuScene>();
		mainMenuScene.normalButtonGroup = TestGame.Child(scene, "NormalButtons");
		mainMenuScene.gameCenterButtonGroup = TestGame.Child(scene, "GameCenterButtons");

		GameObject ui = TestGame.Child(scene, "UI");
		GameObject mainMenu = TestGame.Child(ui, "MainMenu");
		GameObject settingsMenu = TestGame.Child(ui, "SettingsMenu");
		GameObject studioMenu = TestGame.Child(ui, "StudioMenu");
		ui.AddComponent<UIController>().defaultMenu = mainMenu.AddComponent<MainMenu>();
		// One SettingsButton type opens both the settings menu and the studio menu, through its
		// settingsMenu field.
		TestGame.Child(mainMenu, "Settings").AddComponent<SettingsButton>().settingsMenu = settingsMenu.AddComponent<SettingsMenu>();
		TestGame.Child(mainMenu, "Studio").AddComponent<SettingsButton>().settingsMenu = studioMenu.AddComponent<MelvadexMenu>();
		TestGame.Child(mainMenu, "StartGame").AddComponent<StartGameButton>();
		TestGame.Child(mainMenu, "MoreGames").AddComponent<ShowMoreGamesButton>();
		TestGame.Child(mainMenu, "Offerwall").AddComponent<TapjoyOfferwallButton>();
		GameObject version = TestGame.Child(mainMenu, "Version");
		version.AddComponent<UILabel>();
		version.AddComponent<GameVersionLabel>();
		TestGame.Child(ui, "WhatsNewMenu").AddComponent<MenuBase>();

		TestGame.Child(settingsMenu, "MusicOn").AddComponent<MusicOnButton>();
		TestGame.Child(settingsMenu, "MusicOff").AddComponent<MusicOffButton>();
		TestGame.Child(settingsMenu, "SoundOn").AddComponent<SoundOnButton>();
		TestGame.Child(settingsMenu, "SoundOff").AddComponent<SoundOffButton>();
		foreach(string language in new string[] {"English", "French"})
		{
			GameObject button = TestGame.Child(settingsMenu, language);
			button.AddComponent<BoxCollider>();
			// "button_language" is the unselected sprite; the selected button's sprite changes to
			// "button_language_selected".
			button.AddComponent<UISprite>().spriteName = "button_language";
			button.AddComponent<LanguageButton>().langKey = language;
		}

		TestGame.Child(studioMenu, "Facebook").AddComponent<MelvadexFacebookButton>();
		TestGame.Child(studioMenu, "Website").AddComponent<MelvadexWebsiteButton>();
		TestGame.Child(studioMenu, "Rate").AddComponent<AskForReviewButton>();
		return scene;
	}


	/// <summary>
	/// A new launch on the data folder, the main menu scene registered and brought in.
	/// </summary>
	static GameObject LaunchToMainMenu(string dataPath)
	{
		TestGame.Reset(dataPath);
		RegisterMainMenuScene();
		TestGame.Launch();
		return ShowScene("Scenes/MainMenuScene");
	}

	static GameObject ShowScene(string path)
	{
		TestGame.CollectTodaysReward();
		MainController.instance.SetRootScene(path);
		EngineHost.Step();
		// The loaded root is named after the path's last part, for example "Scenes/MainMenuScene"
		// gives "MainMenuScene".
		return GameObject.Find(path.Substring("Scenes/".Length));
	}

	static void Click(GameObject scene, string path)
	{
		UICamera.Notify(scene.transform.Find(path).gameObject, "OnClick", null);
		EngineHost.Step();
	}

	/// <summary>
	/// The scene's music is muted while music is off; a sound played through AudioUtils plays only
	/// while sound is on.
	/// </summary>
	static void AssertAudio(GameObject scene, bool musicOn, bool soundOn)
	{
		Assert.Equal(!musicOn, scene.transform.Find("Music").GetComponent<AudioSource>().mute);
		AudioSource source = new GameObject("Sound").AddComponent<AudioSource>();
		// A throwaway source tests the sound setting: PlaySound leaves it not playing while sound
		// is off.
		AudioUtils.PlaySound(source, new AudioClip());
		Assert.Equal(soundOn, source.isPlaying);
	}

	[Fact]
	public void SettingsOpenOverTheMenuAndMusicAndSoundChoicesHoldAfterARestart()
	{
		string dataPath = TestGame.NewDataFolder();
		GameObject scene = LaunchToMainMenu(dataPath);
		AssertAudio(scene, true, true);

		Click(scene, "UI/MainMenu/Settings");
		MenuBase settingsMenu = scene.GetComponentInChildren<SettingsMenu>();
		Assert.True(settingsMenu.gameObject.activeSelf);
		// Settings opens over the main menu, which stays active and is recorded as the menu to
		// return to.
		Assert.True(scene.transform.Find("UI/MainMenu").gameObject.activeSelf);
		Assert.Same(scene.GetComponentInChildren<MainMenu>(), settingsMenu.prevMenu);

		Click(scene, "UI/SettingsMenu/MusicOff");
		AssertAudio(scene, false, true);
		Click(scene, "UI/SettingsMenu/SoundOff");
		AssertAudio(scene, false, false);

		// A relaunch on the same data folder must keep both choices off; the later launch checks
		// that turning them back on holds too.
		scene = LaunchToMainMenu(dataPath);
		AssertAudio(scene, false, false);
		Click(scene, "UI/MainMenu/Settings");
		Click(scene, "UI/SettingsMenu/MusicOn");
		AssertAudio(scene, true, false);
		Click(scene, "UI/SettingsMenu/SoundOn");
		AssertAudio(scene, true, true);

		scene = LaunchToMainMenu(dataPath);
		AssertAudio(scene, true, true);
		Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void LanguageButtonSwitchesTextsFontsAndItsSpriteAndTheChoiceHolds()
	{
		string dataPath = TestGame.NewDataFolder();
		GameObject scene = LaunchToMainMenu(dataPath);
		// The fonts are the controller's inspector field, read once per process.
		typeof(LocalizationUtils).GetField("_fonts", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		UIFont titleFont = new GameObject("TitleFont").AddComponent<UIFont>();
		UIFont accentedFont = new GameObject("TitleFontAccented").AddComponent<UIFont>();
		MainController.instance.fonts = new UIFont[] {titleFont, accentedFont};
		// English is the starting language.
		Assert.Equal("Thank you!", LocalizationUtils.Get("ThankYou"));

		Click(scene, "UI/MainMenu/Settings");
		Assert.Equal("button_language_selected", scene.transform.Find("UI/SettingsMenu/English").GetComponent<UISprite>().spriteName);
		Click(scene, "UI/SettingsMenu/French");

		Assert.Equal("French", Localization.instance.currentLanguage);
		Assert.Equal("Merci !", LocalizationUtils.Get("ThankYou"));
		// French swaps the title font for its accented replacement.
		Assert.Same(accentedFont, titleFont.replacement);
		Assert.Equal("button_language_selected", scene.transform.Find("UI/SettingsMenu/French").GetComponent<UISprite>().spriteName);
		Assert.Equal("button_language", scene.transform.Find("UI/SettingsMenu/English").GetComponent<UISprite>().spriteName);

		LaunchToMainMenu(dataPath);
		Assert.Equal("French", Localization.instance.currentLanguage);
		Assert.Equal("Merci !", LocalizationUtils.Get("ThankYou"));
	}

	[Fact]
	public void SceneButtonsGoToTheirScenesAndEscapeQuitsTheMainMenu()
	{
		string dataPath = TestGame.NewDataFolder();
		TestGame.Reset(dataPath);
		RegisterMainMenuScene();
		GameObject playerSelection = TestGame.RegisterPrefab("Scenes/PlayerSelectionScene");
		GameObject music = TestGame.Child(playerSelection, "Music");
		music.tag = AudioUtils.MUSIC_TAG;
		music.AddComponent<AudioSource>().clip = new AudioClip();
		TestGame.Child(playerSelection, "Start").AddComponent<StartButton>();
		TestGame.Child(playerSelection, "Back").AddComponent<BackToMainMenu>();
		TestGame.Launch();
		GameObject scene = ShowScene("Scenes/MainMenuScene");

		Click(scene, "UI/MainMenu/StartGame");
		// Before the intro has played, Start Game goes to the intro scene; once the IntroPlayed
		// pref is set, it goes to player selection.
		Assert.Equal("Scenes/StartGameIntroScene", MainController.instance.rootScenePath);
		Prefs.SetValue("IntroPlayed", true);
		scene = ShowScene("Scenes/MainMenuScene");
		Click(scene, "UI/MainMenu/StartGame");
		Assert.Equal("Scenes/PlayerSelectionScene", MainController.instance.rootScenePath);

		scene = GameObject.Find("PlayerSelectionScene");
		Click(scene, "Back");
		Assert.Equal("Scenes/MainMenuScene", MainController.instance.rootScenePath);
		scene = ShowScene("Scenes/PlayerSelectionScene");
		AudioSource musicSource = scene.transform.Find("Music").GetComponent<AudioSource>();
		musicSource.Play();
		UICamera.Notify(scene.transform.Find("Start").gameObject, "OnClick", null);
		// Start stops the music right away, but the scene change waits for the next frame.
		Assert.False(musicSource.isPlaying);
		EngineHost.Step();
		Assert.Equal("Scenes/MainGame", MainController.instance.rootScenePath);

		new GameObject("GameOverBack").AddComponent<BackToPlayerSelectionButton>().SendMessage("OnClick");
		Assert.Equal("Scenes/PlayerSelectionScene", MainController.instance.rootScenePath);
		// Returning from game over to player selection shows exactly one review prompt.
		Assert.Equal("Enjoying the game?", Assert.Single(EtceteraStandIn.reviewPrompts).title);

		ShowScene("Scenes/MainMenuScene");
		Assert.False(EngineHost.quitCalled);
		// Escape on the main menu quits the application after a frame.
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Step();
		Assert.True(EngineHost.quitCalled);
		Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void FirstMainMenuVisitPreloadsOrStartsTheAdCooldownAndLaterVisitsShowOnlyAReadyAd()
	{
		string dataPath = TestGame.NewDataFolder();
		// adShown is static and outlives launches, so it is reset here to make this the first
		// visit.
		MainMenuScene.adShown = false;
		InterstitialAdManager.SetLastDisplayTime(DateTime.MinValue);
		LaunchToMainMenu(dataPath);
		// The first visit starts the ad cooldown, so the last display time is now.
		Assert.True(InterstitialAdManager.MinutesSinceLastDisplayedAd() < 1);

		InterstitialAdManager.SetLastDisplayTime(DateTime.MinValue);
		ShowScene("Scenes/PlayerSelectionScene");
		ShowScene("Scenes/MainMenuScene");
		Assert.False(InterstitialAdManager.IsReadyToShow());
		// Later visits with no ready ad show nothing, leaving the last display time far in the
		// past.
		Assert.True(InterstitialAdManager.MinutesSinceLastDisplayedAd() > 30);

		MainMenuScene.adShown = false;
		LaunchToMainMenu(dataPath);
		// A fresh launch marks the ad as handled even though none is ready, and the display time
		// stays unchanged.
		Assert.True(MainMenuScene.adShown);
		Assert.True(InterstitialAdManager.MinutesSinceLastDisplayedAd() > 30);
		Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void WhatsNewOpensOnceAndNotAfterExpiryAndTheVersionLabelIsLocalized()
	{
		string dataPath = TestGame.NewDataFolder();
		// Two launches on one data folder: the current what's-new menu shows only on the first,
		// and the expired one never shows.
		for(int launch = 0; launch < 2; launch++)
		{
			TestGame.Reset(dataPath);
			GameObject prefab = RegisterMainMenuScene();
			GameObject expiredMenu = TestGame.Child(prefab.transform.Find("UI").gameObject, "ExpiredWhatsNewMenu");
			ShowWhatsNewMenu current = TestGame.Child(prefab, "ShowWhatsNew").AddComponent<ShowWhatsNewMenu>();
			current.whatsNewMenu = prefab.transform.Find("UI/WhatsNewMenu").GetComponent<MenuBase>();
			ShowWhatsNewMenu expired = TestGame.Child(prefab, "ShowExpiredWhatsNew").AddComponent<ShowWhatsNewMenu>();
			expired.id = "WhatsNewMenuExpired";
			expired.whatsNewMenu = expiredMenu.AddComponent<MenuBase>();
			// The expiry date set here is long past, so this menu must never open.
			expired.expireYear = 2000;
			expired.expireMonth = 1;
			expired.expireDay = 1;
			TestGame.Launch();
			GameObject scene = ShowScene("Scenes/MainMenuScene");

			Assert.Equal(launch == 0, scene.transform.Find("UI/WhatsNewMenu").gameObject.activeSelf);
			Assert.False(scene.transform.Find("UI/ExpiredWhatsNewMenu").gameObject.activeSelf);
			// The version label is built and localized from the game's version.
			Assert.Equal("Version 2.1.2", scene.transform.Find("UI/MainMenu/Version").GetComponent<UILabel>().text);
		}
	}

	[Fact]
	public void StudioLinksOpenTheirUrlsAndMissingAdsOrOfferWallShowNothing()
	{
		GameObject scene = LaunchToMainMenu(TestGame.NewDataFolder());
		// With no offer wall available, its button is hidden, and More Games opens nothing.
		Assert.False(scene.transform.Find("UI/MainMenu/Offerwall").gameObject.activeSelf);
		Click(scene, "UI/MainMenu/MoreGames");
		Assert.Empty(EngineHost.openedUrls);

		Click(scene, "UI/MainMenu/Studio");
		Click(scene, "UI/StudioMenu/Facebook");
		Click(scene, "UI/StudioMenu/Website");
		Click(scene, "UI/StudioMenu/Rate");
		// The studio buttons open their links in the order clicked.
		Assert.Equal(new string[] {"http://www.facebook.com/000000000000000", "https://studio.example/games", "market://details?id=com.example.penguin"}, EngineHost.openedUrls);
		Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception"));
	}
}
