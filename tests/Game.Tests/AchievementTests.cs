using System.Collections.Generic;
using Achievements;
using Achievements.Descriptions;
using GameEvents;
using Social;
using UnityEngine;
using Xunit;

public class AchievementTests
{
	/// <summary>
	/// List.Find gives null when no achievement has the id, so a wrong id fails later with a null
	/// reference, not here.
	/// </summary>
	static Achievement Find(int id)
	{
		return MainController.instance.achievementManager.achievements.Find(a => a.description.id == id);
	}

	/// <summary>
	/// MainController.instance is read again on each use, so after TestGame.Start runs a second
	/// time this reaches the new controller's dispatcher.
	/// </summary>
	static EventDispatcher dispatcher
	{
		get { return MainController.instance.gameEventDispatcher; }
	}

	/// <summary>
	/// The end of a run as MainGame's game over does it: the event, the totals to the player, the save.
	/// </summary>
	static void GameOver(float score, int coins, int penguinsSaved)
	{
		GameOverEvent.Dispatch(dispatcher, score, coins, penguinsSaved);
		LocalPlayer player = MainController.instance.localPlayer;
		player.coins += coins;
		player.ReportNewScore(score);
		player.ReportNewPenguinSavedScore(penguinsSaved);
		// Saving comes last so the saved data already holds the added coins and reported scores;
		// the restart in ProgressFromPlay reads them back.
		MainController.instance.SaveGame();
	}

	/// <summary>
	/// The child is parented before the component is added, so the component starts out already
	/// inside the hierarchy.
	/// </summary>
	static T AddChild<T>(GameObject parent, string name) where T : Component
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child.AddComponent<T>();
	}

	[Fact]
	public void ProgressFromPlay()
	{
		// The folder is kept so the second TestGame.Start below reloads what this session saved.
		string dataPath = TestGame.NewDataFolder();
		TestGame.Start(dataPath);
		List<int> completed = new List<int>();
		// Ids are recorded in the order completions fire; the assert below compares the whole
		// list, order included.
		MainController.instance.achievementManager.achievementCompleted += d => completed.Add(d.id);

		GameStartEvent.Dispatch(dispatcher);
		CollectFishEvent.Dispatch(dispatcher, new GameObject("Fish"), 600f);
		ScreenSplatterEvent.Dispatch(dispatcher);
		UsePowerupEvent.Dispatch(dispatcher, DescriptionDatabase.FindDescription<Powerups.PowerupDescription>(1009));
		UsePowerupEvent.Dispatch(dispatcher, DescriptionDatabase.FindDescription<Powerups.PowerupDescription>(1010));
		Upgrades.Upgrade magnet = MainController.instance.localPlayer.GetUpgrade(304);
		magnet.PurchaseNextUpgrade();
		UpgradePurchaseEvent.Dispatch(dispatcher, magnet);
		foreach (int penguinId in new int[] {2001, 2002, 2003})
			MainController.instance.localPlayer.AddItem(DescriptionDatabase.FindDescription(penguinId).CreateItem());
		OvertakeFriendScoreEvent.Dispatch(dispatcher, new GameUser());
		// Two runs: 1200 score, 300 coins and 5 penguins, then 1500, 100 and 0, each preceded by
		// its own GameStartEvent except where the first run's start opens the test.
		GameOver(1200f, 300, 5);
		GameStartEvent.Dispatch(dispatcher);
		GameOver(1500f, 100, 0);

		// This order is the one in which the events above completed the achievements, not the
		// order of their ids.
		Assert.Equal(new List<int> {5410, 5411, 5409, 5412, 5407, 5408}, completed);
		Assert.Equal(4f, Find(5401).percentCompleted);
		Assert.Equal(10f, Find(5402).percentCompleted);
		Assert.Equal(20f, Find(5403).percentCompleted);
		Assert.Equal(25f, Find(5404).percentCompleted);
		Assert.Equal(10f, Find(5406).percentCompleted);

		// Restarting on the same folder; the asserts that follow show that a completion and a
		// partial percentage survive the reload.
		TestGame.Start(dataPath);
		Assert.True(Find(5408).IsCompleted());
		Assert.Equal(25f, Find(5404).percentCompleted);
		GameOver(100f, 0, 0);
		// A third run lifts this one from 20 to 30; the last argument compares to 3 decimal
		// places.
		Assert.Equal(30f, Find(5403).percentCompleted, 3);
		Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void CompletionPopupShowsEachInTurn()
	{
		TestGame.Start(TestGame.NewDataFolder());
		GameObject popup = new GameObject("AchievementNotification");
		AchievementNotification notification = popup.AddComponent<AchievementNotification>();
		notification.nameLabel = AddChild<UILabel>(popup, "Name");
		notification.descriptionLabel = AddChild<UILabel>(popup, "Description");
		notification.iconSprite = AddChild<UISprite>(popup, "Icon");
		// One frame with no completions leaves the popup hidden.
		EngineHost.Step();
		Assert.False(popup.activeSelf);

		UsePowerupEvent.Dispatch(dispatcher, DescriptionDatabase.FindDescription<Powerups.PowerupDescription>(1009));
		UsePowerupEvent.Dispatch(dispatcher, DescriptionDatabase.FindDescription<Powerups.PowerupDescription>(1010));
		// Both completions happen before this frame: the first is shown at once and the second
		// waits its turn.
		EngineHost.Step();
		Assert.True(popup.activeSelf);
		Assert.Equal("Lift Off", notification.nameLabel.text);
		Assert.Equal("You rode a rocket.", notification.descriptionLabel.text);
		Assert.Equal("achievement_rocket", notification.iconSprite.spriteName);

		// After 70 more frames the popup has moved on to the queued completion.
		EngineHost.Step(70);
		Assert.Equal("Head Start", notification.nameLabel.text);
		Assert.Equal("You used a rocket booster.", notification.descriptionLabel.text);
		Assert.Equal("achievement_booster", notification.iconSprite.spriteName);

		EngineHost.Step(70);
		// With the queue empty, another 70 frames hide the popup again.
		Assert.False(popup.activeSelf);
		Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception"));
	}

	/// <summary>
	/// An entry row; the completed one has no percent label.
	/// </summary>
	static GameObject EntryPrefab(string path, bool withPercent)
	{
		GameObject prefab = TestGame.RegisterPrefab(path);
		prefab.AddComponent<BoxCollider>();
		AchievementEntry entry = prefab.AddComponent<AchievementEntry>();
		entry.nameLabel = AddChild<UILabel>(prefab, "Name");
		entry.pointsLabel = AddChild<UILabel>(prefab, "Points");
		entry.descriptionLabel = AddChild<UILabel>(prefab, "Description");
		// The completed-entry prefab gets no percent label, so a null completePercentageLabel
		// below shows which prefab an entry came from.
		if (withPercent)
			entry.completePercentageLabel = AddChild<UILabel>(prefab, "Percent");
		entry.iconSprite = AddChild<UISprite>(prefab, "Icon");
		return prefab;
	}

	[Fact]
	public void AchievementsScreenAndPoints()
	{
		TestGame.Start(TestGame.NewDataFolder());
		UsePowerupEvent.Dispatch(dispatcher, DescriptionDatabase.FindDescription<Powerups.PowerupDescription>(1009));
		GameOver(100f, 0, 0);

		GameObject screen = new GameObject("AchievementScreen");
		screen.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 1000f, 10000f);
		screen.AddComponent<UIDraggablePanel>();
		AchievementEntryPanel panel = screen.AddComponent<AchievementEntryPanel>();
		panel.achievementEntryPrefab = EntryPrefab("UI/AchievementEntry", true);
		panel.achievementCompleteEntryPrefab = EntryPrefab("UI/AchievementCompleteEntry", false);
		GameObject grid = AddChild<UIGrid>(screen, "Grid").gameObject;
		UILabel points = AddChild<UILabel>(screen, "Points");
		points.gameObject.AddComponent<AchievementPointsLabel>();
		// Two frames let the panel build its entries and the points label fill in before the
		// asserts.
		EngineHost.Step(2);

		Assert.Equal(12, grid.transform.childCount);
		// Entries are found by child name, which Transform.Find matches exactly.
		AchievementEntry rocket = grid.transform.Find("009").GetComponent<AchievementEntry>();
		Assert.Null(rocket.completePercentageLabel);
		Assert.Equal("You rode a rocket.", rocket.descriptionLabel.text);
		Assert.Equal("achievement_rocket", rocket.iconSprite.spriteName);
		AchievementEntry runs = grid.transform.Find("002").GetComponent<AchievementEntry>();
		Assert.Equal("Keep Running", runs.nameLabel.text);
		Assert.Equal("Finish 10 runs.", runs.descriptionLabel.text);
		Assert.Equal("10%", runs.completePercentageLabel.text);
		Assert.Equal("achievement_runs_locked", runs.iconSprite.spriteName);
		Assert.Equal("5 points", runs.pointsLabel.text);
		Assert.Equal("5/135 points", points.text);
		Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void ScoresGoToTheLeaderboards()
	{
		string dataPath = TestGame.NewDataFolder();
		MainController controller = TestGame.Start(dataPath);
		UsePowerupEvent.Dispatch(dispatcher, DescriptionDatabase.FindDescription<Powerups.PowerupDescription>(1009));
		GameOver(1234.5f, 0, 7);

		GameUser local = controller.socialPlatformManager.localGameUser;
		Assert.Equal(1234.5f, local.GetHighScore(controller.distanceRunLeaderboardDescription));
		Assert.Equal(7f, local.GetHighScore(controller.penguinsSavedLeaderboardDescription));
		// No Facebook user was set up for this session, so nothing was posted.
		Assert.Empty(FacebookStandIn.scores);

		TestGame.Reset(dataPath);
		FacebookStandIn.user = new FacebookStandIn.User {id = "42", firstName = "Ann", permissions = {"email", "user_friends", "publish_actions"}};
		FacebookStandIn.session = new List<string>(FacebookStandIn.user.permissions);
		// This preloaded entry only extends the expected URL by a digit; Assert.Contains compares
		// whole entries, so it cannot satisfy the check below.
		FacebookStandIn.achievements.Add(controller.facebookOpenGraphObjectURL + "achievement54100");
		TestGame.Launch();
		EngineHost.Step(10);
		// The posted score is a whole number: the 1234.5 reported above arrives as 1234.
		Assert.Equal(1234, FacebookStandIn.scores["42"]);
		Assert.Contains(controller.facebookOpenGraphObjectURL + "achievement5410", FacebookStandIn.achievements);
		Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void PlatformScreenButtons()
	{
		MainController controller = TestGame.Start(TestGame.NewDataFolder());
		GameObject achievements = new GameObject("Achievements");
		achievements.AddComponent<ShowGameCenterAchievementButton>();
		GameObject leaderboards = new GameObject("Leaderboards");
		leaderboards.AddComponent<ShowGameCenterButton>();
		GameObject friendMarker = new GameObject("FriendMarkerSetting");
		friendMarker.AddComponent<GameCenterFriendMarkerSettingEntry>();
		EngineHost.Step();
		// Before the GameCircle manager is swapped in, both button objects compare equal to null
		// after one frame and the friend-marker entry is deactivated.
		Assert.True(achievements == null && leaderboards == null);
		Assert.False(friendMarker.activeSelf);

		GameCircleStandIn.player = new AGSPlayer {alias = "Ann", playerId = "7"};
		controller.socialPlatformManager = new GameCircleSocialPlatformManager();
		controller.socialPlatformManager.Authenticate();
		// New button objects are made because the first ones were removed; their Icon children let
		// the buttons set a sprite.
		achievements = new GameObject("Achievements");
		UISprite achievementsSprite = AddChild<UISprite>(achievements, "Icon");
		achievements.AddComponent<ShowGameCenterAchievementButton>();
		leaderboards = new GameObject("Leaderboards");
		AddChild<UISprite>(leaderboards, "Icon");
		leaderboards.AddComponent<ShowGameCenterButton>();
		EngineHost.Step(3);
		UICamera.Notify(achievements, "OnClick", null);
		UICamera.Notify(leaderboards, "OnClick", null);

		Assert.Equal("gamecircle_button", achievementsSprite.spriteName);
		Assert.Equal(1, GameCircleStandIn.achievementsOverlaysShown);
		Assert.Equal(1, GameCircleStandIn.leaderboardsOverlaysShown);
		Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception"));
	}
}
