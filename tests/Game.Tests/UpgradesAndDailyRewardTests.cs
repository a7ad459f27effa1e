/*
 * Tests that build scenes in code, register them with EngineHost under the paths the game loads,
 * then drive them with UICamera.Notify clicks and EngineHost.Step frames. StartWithUpgradesScreen
 * gives the upgrade tests a main menu with the upgrade button and its badge, the upgrades screen
 * and the not-enough-coins menu. The daily reward test registers its own daily reward and main
 * menu scenes. Days passing are simulated by moving DailyReward's private day back by reflection,
 * and app switches by EngineHost.PauseApplication, which ResumeOnDailyReward wraps.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using GameEvents;
using UnityEngine;
using Upgrades;
using Xunit;

public class UpgradesAndDailyRewardTests
{
	[Fact]
	public void BuyAnUpgradeLevel()
	{
		string dataPath = TestGame.NewDataFolder();
		// 2000 coins pay for the first level at 500 and leave 1500, which is 500 short of nothing
		// but just enough for the second price.
		Transform scene = StartWithUpgradesScreen(dataPath, 2000);
		List<UpgradePurchaseEvent> events = new List<UpgradePurchaseEvent>();
		MainController.instance.AddGameEventListener<UpgradePurchaseEvent>(events.Add);

		UICamera.Notify(scene.Find("MainMenu/UpgradeButton").gameObject, "OnClick", null);
		// The upgrades screen fills its grid over the next frames; the test expects all 8 rows
		// after two steps.
		EngineHost.Step(2);
		UpgradeEntry[] rows = scene.Find("UpgradesMenu/Grid").GetComponentsInChildren<UpgradeEntry>();
		Assert.Equal(8, rows.Length);
		UpgradeEntry row = rows[0];
		Assert.Equal("500", row.priceLabel.text);
		Assert.Equal("Green fish, worth 2, start to appear.", row.descriptionLabel.text);
		Assert.Equal(new[] {"star_gold", "star_grey", "star_grey", "star_grey", "star_grey"}, Stars(row));

		// 2000 - 500 = 1500 coins left; the row moves to level 1 and shows the next price, 1500.
		UICamera.Notify(row.buyButton, "OnClick", null);
		Assert.Equal(1500, MainController.instance.localPlayer.coins);
		Assert.Equal(1, row.upgrade.level);
		Assert.Equal("1500", row.priceLabel.text);
		Assert.Equal("Blue fish, worth 3, appear after 300 m.", row.descriptionLabel.text);
		Assert.Equal(new[] {"star_gold", "star_gold", "star_grey", "star_grey", "star_grey"}, Stars(row));
		Assert.Same(row.upgrade, Assert.Single(events).upgrade);

		// Too few coins for the next level: the not-enough-coins menu opens and nothing is bought.
		MainController.instance.localPlayer.coins = 1000;
		// 1000 is below the 1500 price, so the click opens the pop-up instead of buying.
		UICamera.Notify(row.buyButton, "OnClick", null);
		Assert.True(scene.Find("NotEnoughCoins").gameObject.activeSelf);
		Assert.Equal(1000, MainController.instance.localPlayer.coins);
		Assert.Equal(1, row.upgrade.level);

		// Lower Z is in front: the pop-up is in front of the fade, the fade in front of the upgrades
		// screen; once the pop-up closes, the fade stays behind the screen.
		float upgradesZ = scene.Find("UpgradesMenu").position.z;
		Transform fade = scene.Find("BgFade");
		Assert.True(scene.Find("NotEnoughCoins").position.z < fade.position.z && fade.position.z < upgradesZ);
		scene.Find("NotEnoughCoins").GetComponent<MenuBase>().BackToPreviousMenu();
		// After the pop-up closes, the fade stays active and sits between the upgrades screen and
		// the main menu.
		Assert.True(fade.gameObject.activeSelf && upgradesZ < fade.position.z && fade.position.z < scene.Find("MainMenu").position.z);

		// At the top level the row shows its fully upgraded text and nothing more is bought.
		MainController.instance.localPlayer.coins = 20000;
		// Three clicks buy levels 2 to 4: 20000 - 6500 = 13500 spent, of which 1500 is level 2.
		for(int i = 0; i < 3; i++)
		{
			UICamera.Notify(row.buyButton, "OnClick", null);
		}
		Assert.Equal(4, row.upgrade.level);
		Assert.Equal(6500, MainController.instance.localPlayer.coins);
		Assert.False(row.buyButton.activeSelf);
		Assert.True(row.fullyUpgradedDescriptionLabel.gameObject.activeInHierarchy);
		Assert.Equal("Every kind of fish swims your way!", row.fullyUpgradedDescriptionLabel.text);
		// The pop-up is hidden first so the next check shows that a buy at the top level does not
		// open it again.
		scene.Find("NotEnoughCoins").gameObject.SetActive(false);
		row.TryToPurchaseNextUpgrade();
		Assert.Equal(6500, MainController.instance.localPlayer.coins);
		Assert.False(scene.Find("NotEnoughCoins").gameObject.activeSelf);
		// One event for the first purchase and one for each of the three later ones.
		Assert.Equal(4, events.Count);
		Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception"));

		// The level is kept when the app goes to the background and is started again.
		EngineHost.PauseApplication(true);
		TestGame.Start(dataPath);
		Assert.Equal(4, MainController.instance.localPlayer.GetUpgrade(301).level);
		Assert.Equal(6500, MainController.instance.localPlayer.coins);
	}

	[Fact]
	public void UpgradeBadgeShowsAffordableUpgrades()
	{
		// 450 coins: the test expects the badge to show 5.
		Transform scene = StartWithUpgradesScreen(TestGame.NewDataFolder(), 450);
		UILabel badge = scene.Find("MainMenu/UpgradeButton/Badge").GetComponentInChildren<UILabel>();
		Func<bool> shown = () => badge.enabled && badge.gameObject.activeInHierarchy;
		Assert.True(shown());
		Assert.Equal("5", badge.text);

		MainController.instance.localPlayer.coins = 300;
		MenuBase mainMenu = scene.Find("MainMenu").GetComponent<MenuBase>();
		// The badge is read as the menu activates, so the menu is closed and reopened to see the
		// new coin count.
		mainMenu.Deactivate();
		mainMenu.Activate();
		Assert.False(shown());

		// Fish earned later show on the badge the next time the menu opens.
		MainController.instance.localPlayer.coins = 450;
		mainMenu.Deactivate();
		mainMenu.Activate();
		Assert.True(shown());
		Assert.Equal("5", badge.text);
	}

	[Fact]
	public void CollectTheDailyReward()
	{
		TestGame.Reset(TestGame.NewDataFolder());
		GameObject dailyRewardScene = TestGame.RegisterPrefab("Scenes/DailyRewardScene");
		DailyRewardMenu menu = dailyRewardScene.AddComponent<DailyRewardMenu>();
		menu.entryGrid = TestGame.Child(dailyRewardScene, "Grid").AddComponent<UIGrid>();
		menu.claimedEntryPrefab = DailyRewardEntryPrefab("Claimed");
		menu.collectEntryPrefab = DailyRewardEntryPrefab("Collect");
		menu.futureEntryPrefab = DailyRewardEntryPrefab("Future");
		GameObject mainMenuScene = TestGame.RegisterPrefab("Scenes/MainMenuScene");
		mainMenuScene.AddComponent<MainMenuScene>().normalButtonGroup = TestGame.Child(mainMenuScene, "Buttons");
		// Set before launch.
		MainMenuScene.adShown = true;
		TestGame.Launch();
		// The main menu scene opens at the start of the next frame; it opens the daily reward
		// because nothing has been collected today.
		MainController.instance.SetRootScene("Scenes/MainMenuScene");
		EngineHost.Step();

		// The first start of the day opens the daily reward as the main menu starts.
		Assert.Equal("Scenes/DailyRewardScene", MainController.instance.rootScenePath);
		EngineHost.Step(2);
		// A loaded scene becomes a child of the MainController object, named by the last part of
		// its path.
		Transform grid = MainController.instance.transform.Find("DailyRewardScene/Grid");
		Assert.Equal("Collect,Future,Future,Future,Future,Future,Future", Kinds(grid));
		Assert.Equal("100", Entry(grid, 0).coinLabel.text);
		Assert.Equal("Tomorrow", Entry(grid, 1).dayLabel.text);
		Assert.Equal("Day 3", Entry(grid, 2).dayLabel.text);
		Assert.Equal("1500", Entry(grid, 6).coinLabel.text);

		// Two clicks in a row on the collect entry; the test expects 600 coins and the root back
		// on the main menu.
		UICamera.Notify(Entry(grid, 0).gameObject, "OnClick", null);
		UICamera.Notify(Entry(grid, 0).gameObject, "OnClick", null);
		Assert.Equal(600, MainController.instance.localPlayer.coins);
		Assert.Equal("scenes/MainMenuScene", MainController.instance.rootScenePath);
		EngineHost.Step();
		// Resuming on the same day does not open the daily reward again.
		EngineHost.PauseApplication(false);
		Assert.Equal("scenes/MainMenuScene", MainController.instance.rootScenePath);

		// The next day the streak goes on.
		MoveDayBack(1);
		grid = ResumeOnDailyReward();
		Assert.Equal("Claimed,Collect,Future,Future,Future,Future,Future", Kinds(grid));
		Assert.Equal("Tomorrow", Entry(grid, 2).dayLabel.text);
		UICamera.Notify(Entry(grid, 1).gameObject, "OnClick", null);
		Assert.Equal(800, MainController.instance.localPlayer.coins);
		EngineHost.Step();

		// A missed day starts it again.
		MoveDayBack(2);
		grid = ResumeOnDailyReward();
		Assert.Equal("Collect,Future,Future,Future,Future,Future,Future", Kinds(grid));
		Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception"));
	}

	/// <summary>
	/// Starts the game and brings in a main menu scene holding the upgrade button with its badge,
	/// the upgrades screen and the not-enough-coins menu, as the scene file would.
	/// </summary>
	static Transform StartWithUpgradesScreen(string dataPath, int coins)
	{
		// Reset comes first so the prefabs registered below belong to this fresh engine.
		TestGame.Reset(dataPath);
		GameObject scene = TestGame.RegisterPrefab("Scenes/MainMenuScene");
		scene.AddComponent<IAPManager>();
		UIController uiController = scene.AddComponent<UIController>();
		uiController.bgFadePanel = TestGame.Child(scene, "BgFade").AddComponent<UIPanel>();
		uiController.defaultMenu = TestGame.Child(scene, "MainMenu").AddComponent<MenuBase>();
		UpgradeButton button = TestGame.Child(uiController.defaultMenu.gameObject, "UpgradeButton").AddComponent<UpgradeButton>();
		GameObject badge = TestGame.Child(button.gameObject, "Badge");
		badge.AddComponent<UpgradeNotification>();
		Label(badge, "Count");

		UpgradesMenu menu = TestGame.Child(scene, "UpgradesMenu").AddComponent<UpgradesMenu>();
		menu.fadeBackground = true;
		button.upgradeMenu = menu;
		menu.upgradeEntryGrid = TestGame.Child(menu.gameObject, "Grid").AddComponent<Grid>();
		menu.upgradeDraggablePanel = TestGame.Child(menu.gameObject, "Panel").AddComponent<UIDraggablePanel>();
		menu.notEnoughCoinsMenu = TestGame.Child(scene, "NotEnoughCoins").AddComponent<MenuBase>();
		// Both menus fade the background, which is what puts the fade between them in Z.
		menu.notEnoughCoinsMenu.fadeBackground = true;

		PowerupShopEntry powerupEntry = TestGame.RegisterPrefab("PowerupEntry").AddComponent<PowerupShopEntry>();
		powerupEntry.nameLabel = Label(powerupEntry.gameObject, "Name");
		powerupEntry.descriptionLabel = Label(powerupEntry.gameObject, "Description");
		powerupEntry.priceLabel = Label(powerupEntry.gameObject, "Price");
		powerupEntry.iconSprite = TestGame.Child(powerupEntry.gameObject, "Icon").AddComponent<UISprite>();
		menu.powerupEntryPrefab = powerupEntry.gameObject;

		UpgradeEntry entry = TestGame.RegisterPrefab("UpgradeEntry").AddComponent<UpgradeEntry>();
		entry.priceLabel = Label(entry.gameObject, "Price");
		entry.descriptionLabel = Label(entry.gameObject, "Description");
		entry.fullyUpgradedDescriptionLabel = Label(entry.gameObject, "FullyUpgraded");
		entry.buyButton = TestGame.Child(entry.gameObject, "Buy");
		entry.buyButton.AddComponent<BuyUpgradeButton>();
		entry.iconSprite = TestGame.Child(entry.gameObject, "Icon").AddComponent<UISprite>();
		// Five star sprites, one per level from 0 to 4, read back by Stars.
		entry.levelSprites = new UISprite[5];
		for(int i = 0; i < entry.levelSprites.Length; i++)
		{
			entry.levelSprites[i] = TestGame.Child(entry.gameObject, "Star" + i).AddComponent<UISprite>();
		}
		menu.upgradeEntry = entry;

		// The player exists only after launch, so coins are set afterwards; SetRootScene then
		// loads the registered main menu on the next step.
		TestGame.Launch();
		MainController.instance.localPlayer.coins = coins;
		MainController.instance.SetRootScene("Scenes/MainMenuScene");
		EngineHost.Step();
		return MainController.instance.transform.Find("MainMenuScene");
	}

	static string[] Stars(UpgradeEntry row)
	{
		// Sprite names in star order, for example at level 1 two gold stars then three grey ones.
		return Array.ConvertAll(row.levelSprites, s => s.spriteName);
	}

	/// <summary>
	/// An entry prefab whose kind is the name of its marker child.
	/// </summary>
	static GameObject DailyRewardEntryPrefab(string kind)
	{
		// Registered as, for example, "DailyRewardCollect".
		DailyRewardEntry entry = TestGame.RegisterPrefab("DailyReward" + kind).AddComponent<DailyRewardEntry>();
		entry.coinLabel = Label(entry.gameObject, "Coins");
		entry.dayLabel = Label(entry.gameObject, "Day");
		// Added after the Coins and Day labels, so it is the third child that Kinds reads.
		TestGame.Child(entry.gameObject, kind);
		return entry.gameObject;
	}

	/// <summary>
	/// The app comes back to the front; gives the grid of the daily reward screen it opens.
	/// </summary>
	static Transform ResumeOnDailyReward()
	{
		// A pause and resume in a row is what makes the game check the daily reward again.
		EngineHost.PauseApplication(true);
		EngineHost.PauseApplication(false);
		Assert.Equal("Scenes/DailyRewardScene", MainController.instance.rootScenePath);
		// The grid is filled over the next frames, as after the first opening.
		EngineHost.Step(2);
		return MainController.instance.transform.Find("DailyRewardScene/Grid");
	}

	/// <summary>
	/// Time passes: the day the reward state refers to moves that many days back.
	/// </summary>
	static void MoveDayBack(int days)
	{
		// If DailyReward has no private instance field named day, GetField returns null and the
		// calls below throw.
		FieldInfo field = typeof(DailyReward).GetField("day", BindingFlags.Instance | BindingFlags.NonPublic);
		DailyReward dailyReward = MainController.instance.localPlayer.dailyReward;
		// AddDays(-1) on a stored day moves it to the day before, so the current date reads as one
		// day later.
		field.SetValue(dailyReward, ((DateTime)field.GetValue(dailyReward)).AddDays(-days));
	}

	static string Kinds(Transform grid)
	{
		List<string> kinds = new List<string>();
		foreach(Transform entry in grid)
		{
			// Child 0 is Coins, 1 is Day, 2 is the kind marker.
			kinds.Add(entry.GetChild(2).name);
		}
		return string.Join(",", kinds);
	}

	static DailyRewardEntry Entry(Transform grid, int index)
	{
		// The test expects the grid's entries to be named by their index, "0" to "6".
		return grid.Find(index.ToString()).GetComponent<DailyRewardEntry>();
	}


	static UILabel Label(GameObject parent, string name)
	{
		return TestGame.Child(parent, name).AddComponent<UILabel>();
	}
}
