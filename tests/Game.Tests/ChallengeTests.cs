/*
 * Checks the weekly challenge and mystery box flows by building the scenes' menus by hand, then
 * driving them through pickups, game over and the main menu's challenge button. LoadGameScene and
 * LoadMainMenuScene each register a scene prefab and fill its fields with children made by Part,
 * BuildChallengeMenu and BuildRewardPopup. They then bring the scene in through MainController and
 * return the component from the loaded scene. Tokens and boxes are collected by faking the
 * penguin's trigger in PickUp. EngineHost.Step advances frames until the menus reach their final
 * state. Restarting TestGame on the same data folder checks what was saved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The weekly challenge and the mystery boxes: the menus as the scenes hold them, the game over
/// of a run and the challenge button of the main menu.
/// </summary>
public class ChallengeTests
{
	[Fact]
	public void TokensAtGameOverPayEachTierReachedAndAreSaved()
	{
		string dataPath = TestGame.NewDataFolder();
		TestGame.Start(dataPath);
		MainGame game = LoadGameScene();
		LocalPlayer player = MainController.instance.localPlayer;
		WeeklyChallenge challenge = game.activeWeeklyChallenge;
		List<ChallengeRewardDescription> rewards = challenge.weeklyChallengeDescription.rewards;
		// The tier that pays a mystery box. If no tier does, FindIndex gives -1 and rewards[-1]
		// throws, which fails the test. The loop then picks up exactly that tier's token count,
		// since the tokens figures are the cumulative totals each tier needs.
		int boxTier = rewards.FindIndex(r => r.itemDescription is MysteryBoxDescription);
		for (int i = 0; i < rewards[boxTier].tokens; i++)
			PickUp(new GameObject("Token").AddComponent<TokenPickup>());

		// Skipping the extra-life popup is what ends the run and opens the challenge menu.
		game.OnExtraLifePopupCompleted();
		ChallengeMenu menu = game.challengeMenu;
		Assert.True(menu.gameObject.activeSelf);
		// OK stays hidden while the reward popups play, so the player cannot close the menu
		// mid-animation.
		Assert.False(menu.okButton.activeSelf);
		// Waits up to 3000 frames for the reward animations to finish and OK to appear.
		StepUntil(() => menu.okButton.activeSelf);

		Assert.Equal(rewards[boxTier].tokens, challenge.tokens);
		// Every tier up to and including the box tier is claimed, so claimedRewards is boxTier +
		// 1. For example, a box at index 2 gives 3.
		Assert.Equal(boxTier + 1, challenge.claimedRewards);
		// Once opened, the box's slot holds the item it drew, never the box description itself.
		Description drawn = challenge.rewardItems[boxTier].itemDescription;
		Assert.IsNotType<MysteryBoxDescription>(drawn);
		// Earlier tiers may pay the same item the box drew, so all claimed tiers with that
		// description are summed. For example, 2 from tier 0 plus 1 drawn gives 3 owned.
		int expected = 0;
		for (int i = 0; i <= boxTier; i++)
			if (challenge.rewardItems[i].itemDescription == drawn)
				expected += challenge.rewardItems[i].count;
		Assert.Equal(expected, player.FindAllItems(drawn.id).Count);
		string drawnName = Utils.LocalizationUtils.Get(drawn.name);
		int drawnCount = challenge.rewardItems[boxTier].count;
		// The popup shows "count x name" only when more than one was drawn, for example "3 x
		// Name"; a single item shows just the localized name.
		Assert.Equal(drawnCount > 1 ? drawnCount + " x " + drawnName : drawnName, menu.challengeMysteryBoxOpen.nameLabel.text);
		// Only the claimed tiers get the complete background; the next tier up must not.
		Assert.Equal("challengeypanelComplete", menu.challengeRewardEntries[boxTier].bgSprite.spriteName);
		Assert.NotEqual("challengeypanelComplete", menu.challengeRewardEntries[boxTier + 1].bgSprite.spriteName);
		// The game over panel waits until the challenge menu is closed.
		Assert.False(game.gameOverPanel.activeSelf);

		// OK closes the menu (the scene wires the button to its MenuBase).
		menu.menuBase.Deactivate();
		EngineHost.Step();
		Assert.True(game.gameOverPanel.activeSelf);
		Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception"));

		// A fresh start on the same data folder reloads the save. The drawn item must come back as
		// the very same description object, not just an equal one.
		TestGame.Start(dataPath);
		WeeklyChallenge saved = WeeklyChallengeDatabase.GetActiveWeeklyChallenge(MainController.instance.localPlayer);
		Assert.Equal(challenge.tokens, saved.tokens);
		Assert.Equal(boxTier + 1, saved.claimedRewards);
		Assert.Same(drawn, saved.rewardItems[boxTier].itemDescription);
	}

	[Fact]
	public void ChallengeButtonShowsNewAndOpensTheChallengeOrTheNextOne()
	{
		TestGame.Start(TestGame.NewDataFolder());
		ShowChallengeMenuButton button = LoadMainMenuScene();
		// A new player has not seen this week's challenge yet, so the button shows its New label.
		Assert.True(button.newLabel.activeSelf);

		UICamera.Notify(button.gameObject, "OnClick", null);
		ChallengeMenu menu = button.challengeMenu;
		WeeklyChallenge challenge = WeeklyChallengeDatabase.GetActiveWeeklyChallenge(MainController.instance.localPlayer);
		// The expected texts branch on whether the active description id is 3301. The week is
		// chosen by date, so either challenge can be active.
		bool goldenFish = challenge.weeklyChallengeDescription.id == 3301;
		Assert.True(menu.gameObject.activeSelf);
		Assert.Equal(goldenFish ? "Golden Fish Week" : "Snowflake Week", menu.titleLabel.text);
		Assert.Equal("Collect " + (goldenFish ? "golden fish" : "snowflakes") + " to win rewards!", menu.instructionLabel.text);
		Assert.Matches(@"^\d+ (days|hours) left$", menu.timeLeftLabel.text);
		// With no tokens collected, the label gives the whole first tier's requirement, which
		// differs between the two challenges.
		Assert.Equal((goldenFish ? "10" : "15") + " more to the next reward", menu.tokensLeftLabel.text);
		Assert.Equal("2 x " + (goldenFish ? "No Ink Splats" : "Fewer Icicles"), menu.challengeRewardEntries[0].nameLabel.text);
		// The box sits at index 1 in one challenge and index 2 in the other.
		Assert.Equal("Mystery Box", menu.challengeRewardEntries[goldenFish ? 1 : 2].nameLabel.text);
		// Zero tokens give a progress bar scaled to zero height.
		Assert.Equal(0f, menu.progressBar.transform.localScale.y);
		Assert.True(menu.okButton.activeSelf);

		menu.menuBase.Deactivate();
		// Adding the last tier's cumulative total completes the challenge, so the same button now
		// opens the next-challenge menu instead.
		challenge.AddToken(challenge.weeklyChallengeDescription.rewards[3].tokens);
		UICamera.Notify(button.gameObject, "OnClick", null);
		NextChallengeMenu next = button.nextChallengeMenu;
		Assert.False(menu.gameObject.activeSelf);
		Assert.True(next.gameObject.activeSelf);
		Assert.Equal(goldenFish ? "Snowflake Week" : "Golden Fish Week", next.titleLabel.text);
		Assert.Matches(@"^Next challenge in \d+ (days|hours)$", next.timeLeftLabel.text);

		// After a round trip through the intro scene the challenge has been seen, so a freshly
		// loaded main menu hides New.
		MainController.instance.SetRootScene("Scenes/IntroScene");
		EngineHost.Step();
		Assert.False(LoadMainMenuScene().newLabel.activeSelf);
		Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void ANewWeekStartsTheNextChallengeWithNoTokens()
	{
		TestGame.Start(TestGame.NewDataFolder());
		LocalPlayer player = MainController.instance.localPlayer;
		// Plants last week's challenge as an owned item, with 12 tokens and an end time a minute
		// ago.
		WeeklyChallengeDescription lastWeek = WeeklyChallengeDatabase.GetActiveChallengeDescription(DateTime.Now.AddDays(-7));
		WeeklyChallenge old = (WeeklyChallenge)lastWeek.CreateItem();
		old.tokens = 12;
		old.endTime = DateTime.Now.AddMinutes(-1);
		player.AddItem(old);

		// Loading the main menu is what replaces the expired challenge, and the replacement counts
		// as new.
		Assert.True(LoadMainMenuScene().newLabel.activeSelf);
		WeeklyChallenge challenge = WeeklyChallengeDatabase.GetActiveWeeklyChallenge(player);
		Assert.NotSame(lastWeek, challenge.weeklyChallengeDescription);
		Assert.Same(WeeklyChallengeDatabase.GetActiveChallengeDescription(DateTime.Now), challenge.weeklyChallengeDescription);
		Assert.Equal(0, challenge.tokens);
		Assert.True(challenge.endTime > DateTime.Now);
		// The expired challenge item is removed from the player, not kept next to the new one.
		Assert.False(player.OwnsItem(old));
	}

	[Fact]
	public void MysteryBoxFromARunOpensAtGameOverAndAddsWhatItDrew()
	{
		TestGame.Start(TestGame.NewDataFolder());
		MainGame game = LoadGameScene();
		LocalPlayer player = MainController.instance.localPlayer;
		// A snapshot of the inventory, so the items the box adds can be found by difference.
		List<Item.BaseItem> before = new List<Item.BaseItem>(player.ownedItems);
		ItemPickup box = new GameObject("MysteryBox").AddComponent<ItemPickup>();
		// The pickup is given description id 3401, which this test expects to open the mystery box
		// menu at game over.
		box.itemDescriptionId = 3401;
		PickUp(box);

		game.OnExtraLifePopupCompleted();
		// One frame lets the box menu open after the run ends.
		EngineHost.Step();
		Assert.True(game.mysteryBoxMenu.gameObject.activeSelf);
		List<Item.BaseItem> added = player.ownedItems.FindAll(i => !before.Contains(i));
		Assert.NotEmpty(added);
		// A box draws one kind of item, possibly several copies, so every added item shares the
		// first one's description.
		Assert.All(added, i => Assert.Same(added[0].description, i.description));
		string name = Utils.LocalizationUtils.Get(added[0].description.name);
		// The label must show localized text; the raw key would equal the description's name.
		Assert.NotEqual(added[0].description.name, name);
		Assert.Equal(added.Count > 1 ? added.Count + " x " + name : name, game.mysteryBoxMenu.itemName.text);
		Assert.False(game.gameOverPanel.activeSelf);

		game.mysteryBoxMenu.menuBase.Deactivate();
		EngineHost.Step();
		Assert.True(game.gameOverPanel.activeSelf);
		Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception"));
	}

	/// <summary>
	/// The player's penguin touches the pickup's trigger.
	/// </summary>
	static void PickUp(Component pickup)
	{
		GameObject penguin = new GameObject("Penguin");
		penguin.tag = "Player";
		pickup.SendMessage("OnTriggerEnter", penguin.AddComponent<BoxCollider>());
	}

	static void StepUntil(Func<bool> done)
	{
		// The 3000-frame cap keeps a menu that never finishes from hanging the test. The final
		// assert then fails it instead.
		for (int i = 0; i < 3000 && !done(); i++)
			EngineHost.Step();
		Assert.True(done());
	}

	/// <summary>
	/// The run's scene with its game over menus; the run itself is not played (MainGame stays
	/// disabled), its challenge is taken as its Start does.
	/// </summary>
	static MainGame LoadGameScene()
	{
		RegisterBoxIcons();
		GameObject scene = TestGame.RegisterPrefab("Scenes/MainGame");
		scene.AddComponent<UIController>();
		MainGame game = scene.AddComponent<MainGame>();
		// Disabling MainGame keeps the run from starting, while its fields stay available to the
		// menus under test.
		game.enabled = false;
		game.gameOverPanel = Part<Transform>(scene.transform, "GameOverPanel").gameObject;
		// The panel starts hidden so the tests can check it appears only after the last menu
		// closes.
		game.gameOverPanel.SetActive(false);
		game.coinBalancePanel = Part<Transform>(scene.transform, "CoinBalancePanel").gameObject;
		game.hudPanel = Part<Transform>(scene.transform, "HudPanel").gameObject;
		game.challengeMenu = BuildChallengeMenu(scene.transform);
		game.mysteryBoxMenu = Part<MysteryBoxMenu>(scene.transform, "MysteryBoxMenu");
		game.mysteryBoxMenu.menuBase = game.mysteryBoxMenu.gameObject.AddComponent<MenuBase>();
		game.mysteryBoxMenu.itemSprite = Part<UISprite>(game.mysteryBoxMenu.transform, "ItemSprite");
		game.mysteryBoxMenu.itemName = Part<UILabel>(game.mysteryBoxMenu.transform, "ItemName");
		// SetRootScene brings in the registered prefab. The component is then fetched from the
		// loaded scene rather than the prefab's, and its challenge is set as its Start would set
		// it.
		MainController.instance.SetRootScene("Scenes/MainGame");
		game = MainController.instance.GetComponentInChildren<MainGame>(true);
		game.activeWeeklyChallenge = WeeklyChallengeDatabase.UpdateWeeklyChallenge(MainController.instance.localPlayer);
		return game;
	}

	/// <summary>
	/// The main menu with the challenge button and the two challenge menus it opens.
	/// </summary>
	static ShowChallengeMenuButton LoadMainMenuScene()
	{
		RegisterBoxIcons();
		GameObject scene = TestGame.RegisterPrefab("Scenes/MainMenuScene");
		scene.AddComponent<UIController>();
		ShowChallengeMenuButton button = Part<ShowChallengeMenuButton>(scene.transform, "ChallengeButton");
		button.newLabel = Part<Transform>(button.transform, "New").gameObject;
		button.challengeMenu = BuildChallengeMenu(scene.transform);
		button.nextChallengeMenu = Part<NextChallengeMenu>(scene.transform, "NextChallengeMenu");
		button.nextChallengeMenu.gameObject.AddComponent<MenuBase>();
		button.nextChallengeMenu.titleLabel = Part<UILabel>(button.nextChallengeMenu.transform, "Title");
		button.nextChallengeMenu.timeLeftLabel = Part<UILabel>(button.nextChallengeMenu.transform, "TimeLeft");
		button.nextChallengeMenu.tokenIconContainer = Part<Transform>(button.nextChallengeMenu.transform, "TokenIcon");
		MainController.instance.SetRootScene("Scenes/MainMenuScene");
		// One frame lets the button's start-up code set its New label and menus.
		EngineHost.Step();
		// The button is taken from the loaded scene, including inactive objects.
		return MainController.instance.GetComponentInChildren<ShowChallengeMenuButton>(true);
	}

	static ChallengeMenu BuildChallengeMenu(Transform parent)
	{
		ChallengeMenu menu = Part<ChallengeMenu>(parent, "ChallengeMenu");
		menu.gameObject.AddComponent<MenuBase>();
		menu.titleLabel = Part<UILabel>(menu.transform, "Title");
		menu.instructionLabel = Part<UILabel>(menu.transform, "Instruction");
		menu.timeLeftLabel = Part<UILabel>(menu.transform, "TimeLeft");
		menu.tokensLeftLabel = Part<UILabel>(menu.transform, "TokensLeft");
		menu.progressBar = Part<UISprite>(menu.transform, "ProgressBar").gameObject;
		menu.tokenIconContainer = Part<Transform>(menu.transform, "TokenIcon");
		menu.okButton = Part<Transform>(menu.transform, "OK").gameObject;
		// Four entries, Reward0 to Reward3, one per challenge tier that the tests index.
		menu.challengeRewardEntries = new ChallengeRewardEntry[4];
		for (int i = 0; i < 4; i++)
		{
			ChallengeRewardEntry entry = Part<ChallengeRewardEntry>(menu.transform, "Reward" + i);
			entry.nameLabel = Part<UILabel>(entry.transform, "Name");
			entry.iconContainer = Part<Transform>(entry.transform, "Icon");
			entry.bgSprite = Part<UISprite>(entry.transform, "Background");
			menu.challengeRewardEntries[i] = entry;
		}
		// The box and item popups share one type; each begins hidden until a reward is opened.
		menu.challengeMysteryBoxOpen = BuildRewardPopup(menu.transform, "MysteryBoxOpen");
		menu.challengeItemOpen = BuildRewardPopup(menu.transform, "ItemOpen");
		return menu;
	}

	static ChallengeMysteryBoxOpen BuildRewardPopup(Transform parent, string name)
	{
		ChallengeMysteryBoxOpen popup = Part<ChallengeMysteryBoxOpen>(parent, name);
		popup.mysteryBoxContainer = Part<Transform>(popup.transform, "Box");
		popup.contentContainer = Part<Transform>(popup.transform, "Content");
		// The content plays an "open" clip when revealed, so an empty clip is registered under
		// that name.
		popup.contentContainer.gameObject.AddComponent<Animation>().AddClip(new AnimationClip(), "open");
		popup.nameLabel = Part<UILabel>(popup.transform, "Name");
		popup.gameObject.SetActive(false);
		return popup;
	}

	/// <summary>
	/// The box prefabs: each opens with its "open" animation.
	/// </summary>
	static void RegisterBoxIcons()
	{
		// Both box prefabs need an "open" clip, since either box can be shown to open; both scene
		// loaders register them.
		foreach (string path in new string[] {"Challenge/MysteryBox", "Challenge/MysteryBoxGold"})
			TestGame.RegisterPrefab(path).AddComponent<Animation>().AddClip(new AnimationClip(), "open");
	}

	static T Part<T>(Transform parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		// Transform already exists on every GameObject, so it is reused rather than added.
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}
}
