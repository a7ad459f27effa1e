/*
 * Drives the player selection scene end to end on a scene assembled in code. OpenScene registers
 * prefabs for the scene root, both menus, the clothing entry and one model per shop penguin, then
 * sets the root scene and steps the engine. Tests then act by tapping objects by name and stepping
 * frames, and read the lineup, the selected penguin and menu visibility from
 * MainController.instance's children. Their lookups depend on the names OpenScene and Menu give.
 * Several tests restart the game from the same data folder to check what the save keeps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayerSelectionTests
{

	/// <summary>
	/// The true argument includes inactive children, so hidden buttons and menus can still be found
	/// and checked through activeSelf. Array.Find returns the first match in the order
	/// GetComponentsInChildren gives, or null when no child has the name.
	/// </summary>
	static T Find<T>(string name) where T : Component
	{
		return Array.Find(MainController.instance.GetComponentsInChildren<T>(true), c => c.name == name);
	}

	static LocalPlayer Player
	{
		get { return MainController.instance.localPlayer; }
	}

	static PenguinDescription Penguin<T>()
	{
		return PenguinDatabase.FindPenguinDescription<T>();
	}

	/// <summary>
	/// A selection menu as the scene holds it: play button and the three buy buttons.
	/// </summary>
	static PenguinSelectionMenu Menu(GameObject ui, string name, MenuBase notEnoughCoins, MenuBase coinShop)
	{
		// Both the selection menu and the customization menu are built here, so each has its own
		// Play, Buy, Cost, TimeLimited, Label, Like and CoinShopButton children, and Find resolves
		// each of these names to the first one it meets.
		PenguinSelectionMenu menu = TestGame.Child(ui, name).AddComponent<PenguinSelectionMenu>();
		menu.notEnoughCoinsMenu = notEnoughCoins;
		menu.playButton = TestGame.Child(menu.gameObject, "Play");
		menu.buyPenguinButton = TestGame.Child(menu.gameObject, "Buy").AddComponent<BuyPenguinButton>();
		menu.buyPenguinButton.costLabel = TestGame.Child(menu.buyPenguinButton.gameObject, "Cost").AddComponent<UILabel>();
		menu.buyPenguinButton.timeLimitedLabelContainer = TestGame.Child(menu.buyPenguinButton.gameObject, "TimeLimited");
		// The time-limited label sits inside its container, so the tests can hide or show it
		// through the container named TimeLimited.
		menu.buyPenguinButton.timeLimitedLabel = TestGame.Child(menu.buyPenguinButton.timeLimitedLabelContainer, "Label").AddComponent<UILabel>();
		GameObject like = TestGame.Child(menu.gameObject, "Like");
		like.AddComponent<BoxCollider>();
		menu.buyPenguinLikeButton = like.AddComponent<BuyPenguinLikeButton>();
		menu.buyPenguinCoinShopButton = TestGame.Child(menu.gameObject, "CoinShopButton").AddComponent<BuyPenguinCoinShopButton>();
		// Both menus share the one not-enough-coins menu and the one coin shop passed in by
		// OpenScene.
		menu.buyPenguinCoinShopButton.coinShopMenu = coinShop;
		return menu;
	}

	/// <summary>
	/// Registers what Scenes/PlayerSelectionScene holds (camera looking along the line of penguins,
	/// arrows, the selection and customization menus) and the penguin models, whose children are
	/// the clothing parts; then opens the scene and runs its start.
	/// </summary>
	static PlayerSelectionScene OpenScene()
	{
		TestGame.RegisterPrefab("CharacterSelection/selection_penguin").AddComponent<SelectionPenguinController>();
		foreach (PenguinDescription penguin in PenguinDatabase.GetAllPenguinDescriptionsInShop())
		{
			// Each model gets one empty child per clothing part name for that penguin, and Shows
			// later finds these children by name and reads whether they are active.
			GameObject model = TestGame.RegisterPrefab(penguin.selectionPenguinName);
			model.AddComponent<Animation>();
			model.AddComponent<AudioSource>();
			foreach (ClothingItemDescription item in ClothingItemDatabase.GetClothingItemDescriptionsForPenguin(penguin.id))
				foreach (string part in item.partNames)
					TestGame.Child(model, part);
		}
		GameObject entry = TestGame.RegisterPrefab("UI/ClothingItemEntry");
		ClothingItemEntry entryComponent = entry.AddComponent<ClothingItemEntry>();
		entryComponent.nameLabel = TestGame.Child(entry, "Name").AddComponent<UILabel>();
		entryComponent.costLabel = TestGame.Child(entry, "Cost").AddComponent<UILabel>();
		entryComponent.lockIcon = TestGame.Child(entry, "Lock");
		entryComponent.iconContainer = TestGame.Child(entry, "Icon").transform;
		entryComponent.buttonBackgroundSprite = TestGame.Child(entry, "Background").AddComponent<UISprite>();
		// PowerupContainer is the entry's base sprite name; DressThePenguin expects
		// PowerupContainerSelected for a worn item and PowerupContainerPreview for a tried-on
		// item.
		entryComponent.buttonBackgroundSprite.spriteName = "PowerupContainer";
		entryComponent.buyButton = TestGame.Child(entry, "Buy");
		entryComponent.buyButton.AddComponent<ClothingItemBuyButton>();

		GameObject root = TestGame.RegisterPrefab("Scenes/PlayerSelectionScene");
		root.AddComponent<BoxCollider>();
		PlayerSelectionScene scene = root.AddComponent<PlayerSelectionScene>();
		GameObject camera = TestGame.Child(root, "Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(-10f, 1f, 0f);
		// Rotating 90 degrees about y turns the camera's forward from +z to +x. BrowseAndSelect
		// later checks that the camera's z matches the z of the selected model.
		camera.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		scene.targetCamera = camera.AddComponent<Camera>();
		scene.leftButton = TestGame.Child(root, "Left");
		scene.leftButton.AddComponent<SelectLeftButton>();
		scene.rightButton = TestGame.Child(root, "Right");
		scene.rightButton.AddComponent<SelectRightButton>();
		GameObject ui = TestGame.Child(root, "UI");
		ui.AddComponent<UIRoot>();
		UIController controller = ui.AddComponent<UIController>();
		controller.bgFadePanel = TestGame.Child(ui, "BgFade").AddComponent<UIPanel>();
		MenuBase notEnoughCoins = TestGame.Child(ui, "NotEnoughCoins").AddComponent<MenuBase>();
		MenuBase coinShop = CoinShopTests.BuildCoinShop(ui);
		scene.penguinUnlockedFeedPostMenu = TestGame.Child(ui, "FeedPost").AddComponent<FeedPostMenu>();
		scene.penguinUnlockedFeedPostMenu.pengiunIconSprite = TestGame.Child(scene.penguinUnlockedFeedPostMenu.gameObject, "Icon").AddComponent<UISprite>();
		PenguinSelectionMenu menu = Menu(ui, "SelectionMenu", notEnoughCoins, coinShop);
		controller.defaultMenu = menu;
		PenguinSelectionMenu customization = Menu(ui, "Customization", notEnoughCoins, coinShop);
		customization.camera3d = scene.targetCamera;
		// The Customize button in the selection menu opens the customization menu through
		// UpgradeButton.upgradeMenu.
		TestGame.Child(menu.gameObject, "Customize").AddComponent<UpgradeButton>().upgradeMenu = customization;
		// The customization menu fills the grid below with copies of the entry prefab, one for
		// each clothing item of the selected penguin.
		customization.gameObject.AddComponent<CustomizationMenu>().clothingItemButtonPrefab = entry;
		GameObject panel = TestGame.Child(customization.gameObject, "Panel");
		panel.AddComponent<UIPanel>();
		panel.AddComponent<UIDraggablePanel>();
		TestGame.Child(panel, "Grid").AddComponent<UIGrid>();

		TestGame.CollectTodaysReward();
		MainController.instance.SetRootScene("Scenes/PlayerSelectionScene");
		// Two frames are stepped so the scene's start can spawn the lineup before the scene
		// component is looked up.
		EngineHost.Step(2);
		return MainController.instance.GetComponentInChildren<PlayerSelectionScene>();
	}

	static List<PenguinDescription> Lineup()
	{
		List<PenguinDescription> lineup = new List<PenguinDescription>();
		// The lineup keeps the order GetComponentsInChildren returns. The tests treat Left as
		// moving to index + 1 and Right as moving to index - 1 in this list.
		foreach (SelectionPenguinController penguin in MainController.instance.GetComponentsInChildren<SelectionPenguinController>())
			lineup.Add(penguin.penguinDescription);
		return lineup;
	}

	static SelectionPenguinController Model(PenguinDescription penguin)
	{
		return Array.Find(MainController.instance.GetComponentsInChildren<SelectionPenguinController>(), p => p.penguinDescription == penguin);
	}

	static void Tap(string name)
	{
		UICamera.Notify(Find<Transform>(name).gameObject, "OnClick", null);
		// Forty frames are stepped so the effects of the tap are in place before the caller makes
		// its assertions.
		EngineHost.Step(40);
	}

	/// <summary>
	/// Taps the arrows until the penguin is selected.
	/// </summary>
	static void SelectWithArrows(PenguinDescription penguin)
	{
		List<PenguinDescription> lineup = Lineup();
		// The loop stops after lineup.Count taps, so a penguin that is not in the lineup cannot
		// make it run forever. For example, with the current penguin at index 2 and the target at
		// 4, it taps Left twice.
		for (int i = 0; i < lineup.Count && Player.lastSelectedPenguin != penguin; i++)
			Tap(lineup.IndexOf(penguin) > lineup.IndexOf(Player.lastSelectedPenguin) ? "Left" : "Right");
	}

	static void AssertNoException()
	{
		// The test fails when any line of the engine log starts with Exception.
		Assert.DoesNotContain(EngineHost.log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void BrowseAndSelect()
	{
		string dataPath = TestGame.NewDataFolder();
		TestGame.Start(dataPath);
		PlayerSelectionScene scene = OpenScene();

		List<PenguinDescription> lineup = Lineup();
		// The pumpkin penguin is expected only in October, the Christmas penguin only in December,
		// and Penzilla never, so these assertions hold in every month.
		Assert.Equal(DateTime.Now.Month == 10, lineup.Contains(Penguin<PumpkinPenguinDescription>()));
		Assert.Equal(DateTime.Now.Month == 12, lineup.Contains(Penguin<XmasPenguinDescription>()));
		Assert.DoesNotContain(Penguin<PenzillaDescription>(), lineup);
		Assert.Contains(Penguin<RedPenguinDescription>(), lineup);
		PenguinDescription blue = Penguin<BluePenguinDescription>();
		// On a first start the blue penguin is the one selected.
		Assert.Same(blue, Player.lastSelectedPenguin);

		int index = lineup.IndexOf(blue);
		Tap("Left");
		// Left moves from blue at index to index + 1. Two taps on Right then land on index - 1.
		// The 3 in the last assertion below is the number of decimal places compared.
		Assert.Same(lineup[index + 1], Player.lastSelectedPenguin);
		Tap("Right");
		Tap("Right");
		Assert.Same(lineup[index - 1], Player.lastSelectedPenguin);
		Assert.Equal(Model(lineup[index - 1]).transform.position.z, scene.targetCamera.transform.position.z, 3);

		// A swipe to the left brings in the next penguin on the right.
		EngineHost.SetTouches(new Touch {position = new Vector2(500, 300)});
		scene.SendMessage("OnPress", true);
		EngineHost.SetTouches(new Touch {position = new Vector2(420, 300)});
		scene.SendMessage("OnDrag");
		scene.SendMessage("OnPress", false);
		EngineHost.Step(40);
		Assert.Same(lineup[index - 2], Player.lastSelectedPenguin);

		// A later tap, with no drag, keeps the penguin.
		scene.SendMessage("OnPress", true);
		// There is no OnDrag between press and release, so the touch counts as a tap and the
		// selection stays put.
		scene.SendMessage("OnPress", false);
		EngineHost.Step(40);
		Assert.Same(lineup[index - 2], Player.lastSelectedPenguin);
		AssertNoException();

		// The game is paused before the restart, and the restart from the same folder must bring
		// back the penguin at index - 2.
		EngineHost.PauseApplication(true);
		TestGame.Start(dataPath);
		Assert.Same(lineup[index - 2], Player.lastSelectedPenguin);
		// Once the pumpkin penguin is owned, it is in the lineup whatever the month. The selection
		// is compared by identity, so it stays the same even though the lineup changes.
		Player.AddItem(Penguin<PumpkinPenguinDescription>().CreateItem());
		OpenScene();
		Assert.Same(lineup[index - 2], Player.lastSelectedPenguin);
		Assert.Contains(Penguin<PumpkinPenguinDescription>(), Lineup());
		AssertNoException();
	}

	[Fact]
	public void BuyAPenguinWithCoins()
	{
		TestGame.Start(TestGame.NewDataFolder());
		PenguinDescription purple = Penguin<PurplePenguinDescription>();
		// The scene opens on whichever penguin is stored as last selected, so this makes purple
		// the starting penguin.
		Player.lastSelectedPenguin = purple;
		OpenScene();

		Assert.True(Find<BuyPenguinButton>("Buy").gameObject.activeSelf);
		Assert.False(Find<Transform>("Play").gameObject.activeSelf);
		Assert.Equal("5000", Find<UILabel>("Cost").text);
		Assert.False(Find<Transform>("TimeLimited").gameObject.activeSelf);

		Tap("Buy");
		Assert.True(Find<MenuBase>("NotEnoughCoins").gameObject.activeSelf);
		// A new player has 500 coins, so the 5000-coin purchase is refused and the coin count
		// stays the same.
		Assert.Equal(500, Player.coins);
		Assert.False(Player.OwnsItem(purple));

		Player.coins = 6000;
		Tap("Buy");
		// With 6000 coins the purchase goes through and leaves 6000 - 5000 = 1000.
		Assert.Equal(1000, Player.coins);
		Assert.True(Player.OwnsItem(purple));
		Assert.True(Find<Transform>("Play").gameObject.activeSelf);
		Assert.False(Find<BuyPenguinButton>("Buy").gameObject.activeSelf);
		Assert.Same(purple, Find<FeedPostMenu>("FeedPost").penguinDescription);

		// A time-limited penguin is in the lineup only during its month. In other months the
		// branch is skipped.
		PenguinDescription seasonal = Lineup().Find(p => p.IsTimeLimited());
		if (seasonal != null)
		{
			SelectWithArrows(seasonal);
			Assert.True(Find<Transform>("TimeLimited").gameObject.activeSelf);
			Assert.Equal(seasonal is XmasPenguinDescription ? "Only available until December 31" : "Only available until October 31", Find<UILabel>("Label").text);
		}
		AssertNoException();
	}

	[Fact]
	public void UnlockByLikeOrCoinShop()
	{
		TestGame.Start(TestGame.NewDataFolder());
		Player.dailyReward.Update();
		Player.dailyReward.Claim();
		PenguinDescription yellow = Penguin<YellowPenguinDescription>();
		Player.lastSelectedPenguin = yellow;
		CoinShopTests.ListProducts("coins_large");
		PlayerSelectionScene scene = OpenScene();

		Assert.True(Find<Transform>("Like").gameObject.activeSelf);
		Assert.False(Find<Transform>("Play").gameObject.activeSelf);
		// A user is set up whose likes include the page id that the game reads from localization.
		FacebookStandIn.user = new FacebookStandIn.User {id = "1"};
		FacebookStandIn.likes.Add(Localization.instance.Get("MelvadexFacebookPageId"));
		Tap("Like");
		Assert.Single(EngineHost.openedUrls);
		// Tapping Like opens one URL. The like is only checked when the game resumes after the
		// pause, which unlocks yellow and stores the FacebookLiked preference.
		EngineHost.PauseApplication(true);
		EngineHost.PauseApplication(false);
		EngineHost.Step(2);
		Assert.True(Player.OwnsItem(yellow));
		Assert.True(Prefs.GetBool("FacebookLiked", false));
		Assert.True(Find<Transform>("Play").gameObject.activeSelf);
		Assert.False(Find<Transform>("Like").gameObject.activeSelf);

		SelectWithArrows(Penguin<CatPenguinDescription>());
		Assert.True(Find<Transform>("CoinShopButton").gameObject.activeSelf);
		Assert.False(Find<Transform>("Play").gameObject.activeSelf);
		Tap("CoinShopButton");
		Assert.True(Find<MenuBase>("CoinShop").gameObject.activeSelf);
		// After coins_large is marked as paid, tapping the coin shop child named 10 completes the
		// purchase. After it, IsPenguinLocked reports neither the cat penguin nor the ninja
		// penguin as locked.
		InAppBilling.MarkPaid("coins_large");
		Tap("10");
		Assert.False(scene.IsPenguinLocked(Penguin<CatPenguinDescription>()));
		Assert.False(scene.IsPenguinLocked(Penguin<NinjaPenguinDescription>()));
		AssertNoException();
	}

	static ClothingItemEntry Entry(string name)
	{
		// Entries are found by the text of their name label; the result is null if no entry shows
		// that name.
		return Array.Find(MainController.instance.GetComponentsInChildren<ClothingItemEntry>(), e => e.nameLabel.text == name);
	}

	static void TapEntry(string name)
	{
		UICamera.Notify(Entry(name).gameObject, "OnClick", null);
		EngineHost.Step();
	}

	/// <summary>
	/// Whether the selected penguin's model shows the part.
	/// </summary>
	static bool Shows(string part)
	{
		// This reads the active state of the part child that OpenScene created on the selected
		// penguin's model.
		return Utils.GameObjectUtils.FindChildWithName(Model(Player.lastSelectedPenguin).gameObject, part).activeSelf;
	}

	[Fact]
	public void DressThePenguin()
	{
		string dataPath = TestGame.NewDataFolder();
		TestGame.Start(dataPath);
		OpenScene();
		Tap("Customize");

		// The grid lists the default blue penguin's three items in this order. The scarf starts
		// out worn, shown by the Selected sprite.
		Assert.Equal(new[] {"Scarf", "Cap", "Goggles"}, Array.ConvertAll(Find<UIGrid>("Grid").GetComponentsInChildren<ClothingItemEntry>(), e => e.nameLabel.text));
		Assert.Equal("1500", Entry("Cap").costLabel.text);
		Assert.True(Shows("scarf"));
		Assert.Equal("PowerupContainerSelected", Entry("Scarf").buttonBackgroundSprite.spriteName);
		// Tapping a worn, owned item takes it off, and tapping it again puts it back on.
		TapEntry("Scarf");
		Assert.False(Shows("scarf"));
		TapEntry("Scarf");
		Assert.True(Shows("scarf"));

		// Tapping an item the player does not own puts it on only as a preview, shows its buy
		// button and uses the Preview sprite.
		TapEntry("Cap");
		Assert.True(Shows("cap"));
		Assert.Equal("PowerupContainerPreview", Entry("Cap").buttonBackgroundSprite.spriteName);
		Assert.True(Entry("Cap").buyButton.activeSelf);
		// Buy clicks go straight to the button and no frame is stepped; with 500 coins the 1500
		// cost is refused.
		UICamera.Notify(Entry("Cap").buyButton, "OnClick", null);
		Assert.True(Find<MenuBase>("NotEnoughCoins").gameObject.activeSelf);
		Assert.False(Player.OwnsItem(Entry("Cap").clothingItemDescription));

		Player.coins = 2000;
		UICamera.Notify(Entry("Cap").buyButton, "OnClick", null);
		// 2000 - 1500 leaves 500. The bought cap is now worn in place of the scarf.
		Assert.Equal(500, Player.coins);
		Assert.True(Shows("cap"));
		Assert.False(Shows("scarf"));
		Assert.False(Entry("Cap").buyButton.activeSelf);
		Assert.Equal("PowerupContainerSelected", Entry("Cap").buttonBackgroundSprite.spriteName);

		SelectWithArrows(Penguin<PurplePenguinDescription>());
		EngineHost.Step();
		// Purple is not owned, so the crown can be previewed but has no buy button, and its entry
		// shows the lock icon.
		TapEntry("Crown");
		Assert.True(Shows("crown"));
		Assert.False(Entry("Crown").buyButton.activeSelf);
		Assert.True(Entry("Crown").lockIcon.activeSelf);
		AssertNoException();

		SelectWithArrows(Penguin<BluePenguinDescription>());
		EngineHost.PauseApplication(true);
		// After the restart the blue penguin still wears the cap and not the scarf, so the outfit
		// was saved.
		TestGame.Start(dataPath);
		OpenScene();
		Assert.True(Shows("cap"));
		Assert.False(Shows("scarf"));
		AssertNoException();
	}
}
