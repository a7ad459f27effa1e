/*
 * Tests the Facebook and sharing features against FacebookStandIn, TwitterStandIn and
 * EtceteraStandIn. Each fact calls Reset for a new data folder and clears the static login state
 * FacebookAccess keeps. GiveAccount then fills FacebookStandIn with the player and two friends
 * with scores, and SignIn opens a session where a fact needs one before launch. Scenes are built
 * from components and registered as prefabs before SetRootScene loads them, and the facts then
 * click through UICamera.Notify and step the engine. Assertions read what those classes recorded,
 * such as sessions, posts, gallery files, alerts and tweets, and check EngineHost.log for
 * exception lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SocialShareTests
{
	/// <summary>
	/// Resets the engine and the services, and the Facebook wrapper's static state as a new
	/// process has it (its login event and cached user).
	/// </summary>
	static string Reset()
	{
		string dataPath = TestGame.NewDataFolder();
		TestGame.Reset(dataPath);
		// loginEvent is static and non-public, so it is cleared by reflection; no handler from an
		// earlier fact stays subscribed.
		typeof(FacebookAccess).GetField("loginEvent", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		FacebookAccess.userId = null;
		return dataPath;
	}

	/// <summary>
	/// The device's Facebook account (id 1, granting what the game asks) with a picture, and two
	/// friends with scores.
	/// </summary>
	static void GiveAccount(string dataPath, int playerScore)
	{
		string picture = Path.Combine(dataPath, "kim.png");
		// A 4x2 PNG is written into the data folder and given to Kim as a file URL; the
		// leaderboard fact expects a portrait width of 4 only for Kim.
		File.WriteAllBytes(picture, new Texture2D(4, 2).EncodeToPNG());
		FacebookStandIn.user = Account("1", "Pat", null);
		FacebookStandIn.user.permissions.AddRange(new string[] {"email", "user_friends", "publish_actions"});
		FacebookStandIn.friends.Add(Account("2", "Kim", "file://" + picture));
		FacebookStandIn.friends.Add(Account("3", "Lee", null));
		// Scores are keyed by account id; the player's own score is the argument, 700 in every
		// fact.
		FacebookStandIn.scores["1"] = playerScore;
		FacebookStandIn.scores["2"] = 900;
		FacebookStandIn.scores["3"] = 600;
	}

	/// <summary>
	/// The account's session is open, as for a player who connected before.
	/// </summary>
	static void SignIn()
	{
		// Copying the user's permissions into session makes the account signed in with every right
		// it grants.
		FacebookStandIn.session = new List<string>(FacebookStandIn.user.permissions);
	}

	/// <summary>
	/// The run's scene as MainGame.instance, with the given UI under it; the run's own start (the
	/// track and the penguin) is left out, so the test sets the distance as the run would.
	/// </summary>
	static MainGame RunScene(Action<GameObject, MainGame> build)
	{
		GameObject scene = TestGame.RegisterPrefab("Scenes/MainGame");
		MainGame run = scene.AddComponent<MainGame>();
		// MainGame is disabled before the scene loads so its own run start does not happen; the
		// facts set run.score directly.
		run.enabled = false;
		build(scene, run);
		MainController.instance.SetRootScene("Scenes/MainGame");
		EngineHost.Step();
		return MainGame.instance;
	}

	static FacebookStandIn.User Account(string id, string name, string pictureUrl)
	{
		return new FacebookStandIn.User {id = id, firstName = name, pictureUrl = pictureUrl};
	}


	static T Add<T>(GameObject parent, string name) where T : Component
	{
		return TestGame.Child(parent, name).AddComponent<T>();
	}

	/// <summary>
	/// A leaderboard row prefab: name and score labels and a portrait.
	/// </summary>
	static GameObject EntryPrefab(string path)
	{
		// LeaderboardEntryPanel gets one such prefab for its leaderboard rows and another for its
		// player rows, both built here.
		GameObject prefab = TestGame.RegisterPrefab(path);
		LeaderboardEntry entry = prefab.AddComponent<LeaderboardEntry>();
		entry.nameLabel = Add<UILabel>(prefab, "Name");
		entry.scoreLabel = Add<UILabel>(prefab, "Score");
		entry.playerPortrait = Portrait(prefab);
		return prefab;
	}

	static PlayerPortrait Portrait(GameObject parent)
	{
		PlayerPortrait portrait = Add<PlayerPortrait>(parent, "Portrait");
		portrait.portraitRenderer = portrait.gameObject.AddComponent<MeshRenderer>();
		return portrait;
	}

	static void AssertNoException()
	{
		Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void ConnectLoadsTheFriendsLeaderboard()
	{
		string dataPath = Reset();
		GiveAccount(dataPath, 700);
		GameObject scene = TestGame.RegisterPrefab("Scenes/MainMenuScene");
		UIController ui = scene.AddComponent<UIController>();
		MenuBase leaderboardMenu = Add<MenuBase>(scene, "LeaderboardMenu");
		// The leaderboard menu is the default menu; with no session the panel is expected to show
		// ConnectMenu instead.
		ui.defaultMenu = leaderboardMenu;
		LeaderboardEntryPanel panel = Add<LeaderboardEntryPanel>(leaderboardMenu.gameObject, "Panel");
		panel.gameObject.AddComponent<UIDraggablePanel>();
		Add<UIGrid>(panel.gameObject, "Grid");
		panel.leaderboardEntryPrefab = EntryPrefab("UI/LeaderboardEntry");
		panel.leaderboardPlayerEntryPrefab = EntryPrefab("UI/LeaderboardPlayerEntry");
		panel.loadingAnimation = TestGame.Child(leaderboardMenu.gameObject, "Loading");
		panel.connectToFacebookMenu = Add<MenuBase>(scene, "ConnectMenu");
		Add<ConnectToFacebookButton>(panel.connectToFacebookMenu.gameObject, "ConnectButton").loadingAnimation = panel.loadingAnimation;
		TestGame.Launch();

		TestGame.CollectTodaysReward();
		MainController.instance.SetRootScene("Scenes/MainMenuScene");
		EngineHost.Step(2);
		GameObject connectMenu = GameObject.Find("ConnectMenu");
		Assert.True(connectMenu.activeSelf);

		// Clicking Connect hides ConnectMenu at once; six steps let the login and the score reads
		// finish.
		UICamera.Notify(GameObject.Find("ConnectButton"), "OnClick", null);
		Assert.False(connectMenu.activeSelf);
		EngineHost.Step(6);

		// The session then holds publish_actions, so the login asked for publishing as well as
		// reading.
		Assert.Contains("publish_actions", FacebookStandIn.session);
		Assert.False(connectMenu.activeSelf);
		Assert.False(GameObject.Find("Panel").GetComponent<LeaderboardEntryPanel>().loadingAnimation.activeSelf);
		List<string> rows = new List<string>();
		foreach(LeaderboardEntry entry in GameObject.Find("Grid").GetComponentsInChildren<LeaderboardEntry>())
		{
			Texture texture = entry.playerPortrait.portraitRenderer.material.mainTexture;
			// Each row reads object name, first name, score label and portrait width: rows are
			// named 0, 1, 2 in descending score, and only Kim has a picture, 4 pixels wide.
			rows.Add(entry.name + " " + entry.nameLabel.text + " " + entry.scoreLabel.text + " " + (texture != null ? texture.width : 0));
		}
		Assert.Equal(new string[] {"0 Kim 900m 4", "1 Pat 700m 0", "2 Lee 600m 0"}, rows);
		AssertNoException();
	}

	[Fact]
	public void ConnectWithTheRightsAnswersAtOnceAndAfterALogoutReadsTheNewAccount()
	{
		string dataPath = Reset();
		GiveAccount(dataPath, 700);
		SignIn();
		// Signed in before launch, so six steps after launch FacebookAccess already holds the
		// first name.
		TestGame.Launch();
		GameObject ui = new GameObject("UI");
		ui.AddComponent<UIController>();
		MenuBase connectMenu = Add<MenuBase>(ui, "ConnectMenu");
		GameObject button = Add<ConnectToFacebookButton>(connectMenu.gameObject, "ConnectButton").gameObject;
		EngineHost.Step(6);
		Assert.Equal("Pat", FacebookAccess.userFirstName);
		List<bool> answers = new List<bool>();
		FacebookAccess.loginEvent += (success, error) => answers.Add(success);

		UICamera.Notify(button, "OnClick", null);
		// With the rights already granted, both the click and EnsureReadPermissions must answer
		// true at once, with no step between.
		FacebookAccess.EnsureReadPermissions(FacebookAccess.MIN_READ_PERMISSIONS);
		Assert.Equal(new[] {true, true}, answers);

		// After Logout a new account, id 4, is given; reopening the menu and clicking must log it
		// in, giving the third answer and the name Max.
		FacebookAccess.Logout();
		FacebookStandIn.user = Account("4", "Max", null);
		FacebookStandIn.user.permissions.AddRange(new string[] {"email", "user_friends", "publish_actions"});
		connectMenu.Activate();
		UICamera.Notify(button, "OnClick", null);
		EngineHost.Step(4);
		Assert.Equal(new[] {true, true, true}, answers);
		Assert.Equal("Max", FacebookAccess.userFirstName);
		AssertNoException();
	}

	[Fact]
	public void FriendMarkerShowsTheNextFriendAheadAndPassesThem()
	{
		string dataPath = Reset();
		GiveAccount(dataPath, 700);
		SignIn();
		TestGame.Launch();
		EngineHost.Step(6);
		// The friendmarker preference is set before the run, which is expected to show the marker.
		Prefs.SetValue("friendmarker", true);
		List<string> overtaken = new List<string>();
		MainController.instance.AddGameEventListener<GameEvents.OvertakeFriendScoreEvent>(e => overtaken.Add(e.gameUser.name));
		MainGame run = RunScene(delegate(GameObject scene, MainGame game)
		{
			game.friendScoreMarker = Add<FriendScoreMarker>(scene, "FriendMarker");
			game.friendScoreMarker.gameObject.SetActive(false);
			game.friendScoreMarker.nameLabel = Add<UILabel>(game.friendScoreMarker.gameObject, "Name");
			game.friendScoreMarker.scoreLabel = Add<UILabel>(game.friendScoreMarker.gameObject, "Score");
			Portrait(game.friendScoreMarker.gameObject);
		});
		FriendScoreMarker marker = run.friendScoreMarker;

		// The marker starts inactive; UpdateVisibility and a step show the lowest friend score
		// above the current score, Lee at 600.
		marker.UpdateVisibility();
		EngineHost.Step();
		Assert.True(marker.gameObject.activeSelf);
		Assert.Equal("Lee 600m", marker.nameLabel.text + " " + marker.scoreLabel.text);

		// Overtaking counts at equality: 599 fires nothing, 600 passes Lee and the marker moves on
		// to Kim at 900.
		run.score = 599;
		EngineHost.Step(2);
		Assert.Empty(overtaken);
		run.score = 600;
		EngineHost.Step(2);
		Assert.Equal(new string[] {"Lee"}, overtaken);
		Assert.Equal("Kim 900m", marker.nameLabel.text + " " + marker.scoreLabel.text);

		// Passing the last friend, at 950, fires for Kim and hides the marker since no friend is
		// left ahead.
		run.score = 950;
		EngineHost.Step(2);
		Assert.Equal(new string[] {"Lee", "Kim"}, overtaken);
		Assert.False(marker.gameObject.activeSelf);
		AssertNoException();
	}

	[Fact]
	public void NewBestDistanceIsPostedAsTheFacebookScore()
	{
		string dataPath = Reset();
		GiveAccount(dataPath, 700);
		SignIn();
		TestGame.Launch();
		EngineHost.Step(6);

		// A new best of 1234.7 must be posted as 1234, the distance rounded down.
		MainController.instance.localPlayer.ReportNewScore(1234.7f);
		EngineHost.Step(2);

		Assert.Equal(1234, FacebookStandIn.scores["1"]);
		AssertNoException();
	}

	[Fact]
	public void UnlockingAPenguinPostsTheUnlockStory()
	{
		string dataPath = Reset();
		GiveAccount(dataPath, 700);
		// No session is opened before launch here; the story is still expected among the recorded
		// posts after the Post click and four steps.
		TestGame.Launch();
		GameObject scene = TestGame.RegisterPrefab("Scenes/PlayerSelectionScene");
		scene.AddComponent<UIController>();
		PlayerSelectionScene selection = scene.AddComponent<PlayerSelectionScene>();
		selection.targetCamera = Add<Camera>(scene, "Camera");
		selection.leftButton = TestGame.Child(scene, "Left");
		selection.rightButton = TestGame.Child(scene, "Right");
		FeedPostMenu menu = selection.penguinUnlockedFeedPostMenu = Add<FeedPostMenu>(scene, "FeedPostMenu");
		menu.pengiunIconSprite = Add<UISprite>(menu.gameObject, "Icon");
		menu.shareCheckbox = Add<UICheckbox>(menu.gameObject, "Share");
		Add<FeedPostButton>(menu.gameObject, "Post");
		TestGame.RegisterPrefab("CharacterSelection/selection_penguin").AddComponent<SelectionPenguinController>();
		// Every shop penguin needs a selection model with an Animation and an AudioSource holding
		// a clip before the selection scene loads.
		foreach(PenguinDescription penguin in PenguinDatabase.GetAllPenguinDescriptionsInShop())
		{
			GameObject model = TestGame.RegisterPrefab(penguin.selectionPenguinName);
			model.AddComponent<Animation>();
			model.AddComponent<AudioSource>().clip = new AudioClip();
		}
		TestGame.CollectTodaysReward();
		MainController.instance.SetRootScene("Scenes/PlayerSelectionScene");
		EngineHost.Step();
		PenguinDescription blue = PenguinDatabase.FindPenguinDescription<BluePenguinDescription>();

		// Adding the Blue penguin item opens FeedPostMenu with its icon, and one step later the
		// share box is checked.
		MainController.instance.localPlayer.AddItem(blue.CreateItem());
		GameObject shown = GameObject.Find("FeedPostMenu");
		Assert.Equal(blue.iconName, shown.GetComponent<FeedPostMenu>().pengiunIconSprite.spriteName);
		EngineHost.Step();
		Assert.True(shown.GetComponentInChildren<UICheckbox>().isChecked);
		UICamera.Notify(GameObject.Find("Post"), "OnClick", null);
		Assert.False(shown.activeSelf);
		EngineHost.Step(4);

		// The story goes to the app namespace's unlock action, and its penguin parameter ends with
		// object=item and the id, e.g. object=item7 for id 7.
		FacebookStandIn.Post story = FacebookStandIn.posts.Find(p => p.path == "me/" + MainController.instance.facebookAppNamespace + ":unlock");
		Assert.EndsWith("object=item" + blue.id, (string)story.parameters["penguin"]);
		AssertNoException();
	}

	/// <summary>
	/// A share pop-up of the game-over menu: the screenshot, the caption field and its post button.
	/// </summary>
	static ShareMenu ShareMenu<T>(GameObject ui, string name, GameOverMenu gameOverMenu) where T : MenuElement
	{
		// The post button is named after the menu with Post appended, e.g. FacebookMenuPost, which
		// the fact clicks.
		ShareMenu menu = Add<ShareMenu>(ui, name);
		menu.gameOverMenu = gameOverMenu;
		menu.captionInput = Add<UIInput>(menu.gameObject, "Caption");
		menu.screenshotRenderer = Add<MeshRenderer>(menu.gameObject, "Screenshot");
		Add<T>(menu.gameObject, name + "Post");
		return menu;
	}

	[Fact]
	public void GameOverScreenshotIsSavedAndShared()
	{
		string dataPath = Reset();
		GiveAccount(dataPath, 700);
		TwitterStandIn.screenName = "pat";
		TestGame.Launch();
		MainGame run = RunScene(delegate(GameObject scene, MainGame game)
		{
			UIController ui = Add<UIController>(scene, "UI");
			GameOverMenu gameOver = Add<GameOverMenu>(ui.gameObject, "GameOverMenu");
			ui.defaultMenu = gameOver;
			gameOver.gameObject.AddComponent<Animation>();
			gameOver.photoLayout = TestGame.Child(gameOver.gameObject, "PhotoLayout");
			gameOver.hideGameObjects = new GameObject[] {TestGame.Child(gameOver.gameObject, "Buttons")};
			Add<ScreenshotButton>(gameOver.hideGameObjects[0], "ScreenshotButton");
			Add<FacebookShareButton>(gameOver.hideGameObjects[0], "FacebookShare").shareMenu = ShareMenu<FacebookPostButton>(ui.gameObject, "FacebookMenu", gameOver);
			Add<TwitterShareButton>(gameOver.hideGameObjects[0], "TwitterShare").shareMenu = ShareMenu<TwitterPostButton>(ui.gameObject, "TwitterMenu", gameOver);
		});
		// The score is set directly because the run start is left out; the tweet shows it floored,
		// 1234.5 as 1234.
		run.score = 1234.5f;

		// The screenshot button must save one file to the gallery that decodes as an image, and
		// raise the saved alert.
		UICamera.Notify(GameObject.Find("ScreenshotButton"), "OnClick", null);
		EngineHost.Step(4);
		Assert.Single(EtceteraStandIn.gallery);
		Assert.True(new Texture2D(1, 1).LoadImage(File.ReadAllBytes(EtceteraStandIn.gallery[0])));
		Assert.Equal("The picture was saved to your photo album.", EtceteraStandIn.alerts[0].message);

		// Five steps after opening, the caption is typed and Post clicked; the menu is then no
		// longer found and me/photos gets the caption and an image as wide as the screen.
		UICamera.Notify(GameObject.Find("FacebookShare"), "OnClick", null);
		EngineHost.Step(5);
		GameObject.Find("FacebookMenu").GetComponent<ShareMenu>().captionInput.text = "Look at this";
		UICamera.Notify(GameObject.Find("FacebookMenuPost"), "OnClick", null);
		EngineHost.Step(4);
		Assert.Null(GameObject.Find("FacebookMenu"));
		FacebookStandIn.Post photo = FacebookStandIn.posts.Find(p => p.path == "me/photos");
		Assert.Equal("Look at this", photo.parameters["message"]);
		Texture2D posted = new Texture2D(1, 1);
		Assert.True(posted.LoadImage(photo.image));
		Assert.Equal(Screen.width, posted.width);

		// The tweet is posted with no caption typed; its status is built from the floored score
		// and its image must decode.
		UICamera.Notify(GameObject.Find("TwitterShare"), "OnClick", null);
		EngineHost.Step(5);
		UICamera.Notify(GameObject.Find("TwitterMenuPost"), "OnClick", null);
		EngineHost.Step(2);
		Assert.Null(GameObject.Find("TwitterMenu"));
		Assert.Equal("I ran 1234 m! Can you beat that?", TwitterStandIn.tweets[0].status);
		Assert.True(new Texture2D(1, 1).LoadImage(TwitterStandIn.tweets[0].image));
		AssertNoException();
	}
}
