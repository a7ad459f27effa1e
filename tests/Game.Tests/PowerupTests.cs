/*
 * Plays powerup scenarios in a run started through RunScene.Start, whose callback is where the
 * tests register prefabs, set upgrade levels, add event listeners and preselect boosters. After
 * that the tests step EngineHost frames, trigger pickups with RunScene.Touch, and check the
 * penguin's MonsterController, MainGame's coins, score and camera, and the player's items. The
 * last test builds the booster shop of the player selection scene and follows the chosen boosters
 * into the run.
 */
using System.Collections.Generic;
using System.Linq;
using Powerups;
using UnityEngine;
using Xunit;

public class PowerupTests
{
	static LocalPlayer player
	{
		get { return RunScene.player; }
	}

	static MonsterController penguin
	{
		get { return MainGame.instance.playerController; }
	}

	/// <summary>
	/// The player runs into a pickup of that powerup.
	/// </summary>
	static void PickUp(int powerupId)
	{
		// The pickup carries only its powerup id and is triggered by touching it directly, so the
		// test does not wait for the track to spawn one.
		GameObject pickup = new GameObject("PowerupPickup");
		pickup.AddComponent<PowerupPickup>().powerupDescriptionId = powerupId;
		RunScene.Touch(pickup);
	}

	static FishPickup[] Fish()
	{
		// Unity's FindGameObjectsWithTag returns only active objects, so fish that have been
		// collected or disabled are left out.
		return GameObject.FindGameObjectsWithTag("FishPickup").Select(f => f.GetComponent<FishPickup>()).ToArray();
	}

	[Fact]
	public void ThePowerupsOnTheTrackComeFromTheGenerator()
	{
		List<PowerupDescription> used = new List<PowerupDescription>();
		// The listener records every powerup that is used, which lets the test check that touching
		// the pickup used exactly that one powerup.
		RunScene.Start(false, () => MainController.instance.AddGameEventListener<GameEvents.UsePowerupEvent>(e => used.Add(e.powerupDescription)));
		RunScene.StepUntil(() => Object.FindObjectOfType<PowerupPickup>() != null);
		PowerupPickup pickup = Object.FindObjectOfType<PowerupPickup>();
		Assert.Contains(PowerupGenerator.GetIngamePowerupDescriptions(), d => d.id == pickup.powerupDescriptionId);
		// The first pickup found lies beyond TrackSection.POWERUP_SPACING along z.
		Assert.True(pickup.transform.position.z > TrackSections.TrackSection.POWERUP_SPACING);
		RunScene.Touch(pickup.gameObject);
		Assert.Equal(pickup.powerupDescriptionId, used.Single().id);
		RunScene.AssertNoException();
	}

	[Fact]
	public void GiantMakesThePlayerBigAndInvincibleForAWhile()
	{
		List<PowerupDescription> used = new List<PowerupDescription>();
		MainGame main = RunScene.Start(false, () =>
		{
			player.GetUpgrade(302).level = 2;
			GameObject animation = TestGame.RegisterPrefab(MonsterController.POWERUP_START_ANIMATION_PREFAB_NAME);
			RunScene.Animate(animation, "show");
			PowerupAnimation powerupAnimation = animation.AddComponent<PowerupAnimation>();
			powerupAnimation.nameLabel = TestGame.Child(animation, "Name").AddComponent<UILabel>();
			powerupAnimation.logoMeshRenderer = animation.AddComponent<MeshRenderer>();
			powerupAnimation.logoTextures = new Texture2D[0];
			TestGame.RegisterPrefab("powerup_invincibility").AddComponent<FlyingPowerupIcon>();
			MainController.instance.AddGameEventListener<GameEvents.UsePowerupEvent>(e => used.Add(e.powerupDescription));
		});
		PenguinDescription chosen = penguin.activePenguinDescription;
		EngineHost.Step(10);
		PickUp(1001);
		// Picking up 1001 makes the penguin invincible, swaps its model for Penzilla and shows
		// Giant in the start animation.
		Assert.True(penguin.invincible);
		Assert.IsType<PenzillaDescription>(penguin.activePenguinDescription);
		Assert.Equal(new[] {1001}, used.Select(d => d.id));
		Assert.Equal("Giant", RunScene.Text("PowerupStartAnimation/Name"));
		RunScene.EndAnimation("PowerupStartAnimation");
		// Once the start animation ends, the time scale is back at 1.
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(main.hudPanel.transform.Find("powerup_invincibility"));

		EngineHost.Step(45);
		// Forty-five frames later the penguin stands 2.5 units tall on y, compared to 2 decimal
		// places, and an obstacle hit does not kill it.
		Assert.Equal(2.5f, penguin.transform.localScale.y, 2);
		RunScene.HitObstacle();
		EngineHost.Step(10);
		Assert.False(penguin.IsDead());
		Assert.Equal(5, main.coins);

		PickUp(1001);
		RunScene.EndAnimation("PowerupStartAnimation");
		// After a second Giant pickup the penguin is still invincible 210 frames later and loses
		// it within the next 30. It then returns to the chosen penguin at unit scale.
		EngineHost.Step(30 * 7);
		Assert.True(penguin.invincible);
		EngineHost.Step(30);
		Assert.False(penguin.invincible);
		Assert.Equal(chosen, penguin.activePenguinDescription);
		Assert.Equal(Vector3.one, penguin.transform.localScale);
		RunScene.AssertNoException();
	}

	[Fact]
	public void MagnetFrenzyAndCratePayInFish()
	{
		MainGame main = RunScene.Start(false, () =>
		{
			GameObject magnet = TestGame.RegisterPrefab("PickupPrefabs/fish_magnet");
			magnet.AddComponent<BoxCollider>().isTrigger = true;
			magnet.AddComponent<FishMagnetEffect>();
		});
		EngineHost.Step(10);
		PickUp(1003);
		EngineHost.Step();
		// Magnet pickup 1003 attaches a FishMagnetEffect to every fish on the track.
		Assert.All(Fish(), f => Assert.NotNull(f.GetComponentInChildren<FishMagnetEffect>()));
		FishPickup ahead = Fish().First(f => f.transform.position.z > penguin.transform.position.z + 20);
		// Touching the effect of a fish more than 20 units ahead pulls that fish within 5 units of
		// the penguin in 5 frames.
		RunScene.Touch(ahead.GetComponentInChildren<FishMagnetEffect>().gameObject);
		EngineHost.Step(5);
		Assert.True(Vector3.Distance(ahead.transform.position, penguin.transform.position) < 5);
		EngineHost.Step(30 * 6);
		// Within 180 more frames every magnet effect has been removed.
		Assert.DoesNotContain(Fish(), f => f.GetComponentInChildren<FishMagnetEffect>() != null);
		RunScene.AssertNoException();

		PickUp(1004);
		EngineHost.Step();
		// Powerup 1004 makes each fish worth 4 coins, and 120 frames later each is worth 1 again.
		Assert.All(Fish(), f => Assert.Equal(4, f.coins));
		EngineHost.Step(30 * 4);
		Assert.All(Fish(), f => Assert.Equal(1, f.coins));

		PickUp(1008);
		EngineHost.Step(10);
		// Crate 1008 pays 20 coins. With upgrade 306 at level 1, the second crate adds 30,
		// bringing the total to 50.
		Assert.Equal(20, main.coins);
		player.GetUpgrade(306).level = 1;
		PickUp(1008);
		EngineHost.Step(20);
		Assert.Equal(50, main.coins);
		RunScene.AssertNoException();
	}

	[Fact]
	public void TheRocketFliesItsDistanceAndLands()
	{
		MainGame main = RunScene.Start(false, () => player.GetUpgrade(307).level = 1);
		EngineHost.Step(10);
		float start = main.score;
		PickUp(1009);
		RocketPowerup rocket = penguin.GetComponent<RocketPowerup>();
		// With upgrade 307 at level 1 the rocket flies 250. Picking up 1010 during the flight
		// raises this to 550.
		Assert.Equal(250f, rocket.flyDistance);
		Assert.IsType<RocketCamera>(main.cameraBehaviour);
		EngineHost.Step(60);
		Assert.True(penguin.transform.position.y > 10);
		PickUp(1010);
		Assert.Equal(550f, rocket.flyDistance);
		float flown = 0;
		RunScene.StepUntil(() =>
		{
			// The score is taken as distance flown. The loop keeps the largest gain since the
			// pickup until the rocket is disabled, and that gain must fall between 550 and 555.
			flown = Mathf.Max(flown, main.score - start);
			return !rocket.enabled;
		});
		Assert.InRange(flown, 550f, 555f);
		// The rocket lands on track section 201, and the camera switches back to the monster chase
		// camera.
		Assert.Equal(201, main.currentTrackSection.trackSectionDescription.id);
		Assert.IsType<MonsterChaseCamera>(main.cameraBehaviour);
		EngineHost.Step(60);
		Assert.True(penguin.IsGrounded() && !penguin.IsDead());
		RunScene.AssertNoException();

		main = RunScene.Start(true, () =>
		{
			PowerupDescription booster = DescriptionDatabase.FindDescription<PowerupDescription>(1012);
			player.AddItem(booster.CreateItem());
			MainGame.preselectedPowerups.Add(booster);
		});
		// In a tutorial start, preselecting booster 1012 launches a 1000-unit rocket, skips the
		// tutorial and uses up the owned booster.
		Assert.Equal(1000f, penguin.GetActivePowerup<RocketPowerup>().flyDistance);
		Assert.IsType<RocketCamera>(main.cameraBehaviour);
		Assert.False(main.IsInTutorial() || player.OwnsItem(1012));
		RunScene.AssertNoException();
	}

	/// <summary>
	/// The boosters' shop before the run (the part of the player selection scene it needs): a
	/// panel of booster buttons, the not-enough-coins menu and the start button.
	/// </summary>
	static void RegisterBoosterShop()
	{
		GameObject button = TestGame.RegisterPrefab("UI/PowerupShopButton");
		PowerupShopButton shopButton = button.AddComponent<PowerupShopButton>();
		shopButton.nameLabel = TestGame.Child(button, "Name").AddComponent<UILabel>();
		shopButton.costLabel = TestGame.Child(button, "Cost").AddComponent<UILabel>();
		// The price field is the cost label's own object, so the button shows and hides its price
		// through that label.
		shopButton.priceField = shopButton.costLabel.gameObject;
		shopButton.iconSprite = TestGame.Child(button, "Icon").AddComponent<UISprite>();
		shopButton.buttonBackgroundSprite = TestGame.Child(button, "Background").AddComponent<UISprite>();
		shopButton.buttonBackgroundSprite.spriteName = "booster";
		// A selected button swaps its background sprite from booster to booster_selected.
		shopButton.selectedSprite = "booster_selected";
		shopButton.inventoryCount = TestGame.Child(button, "Count");
		shopButton.inventoryCountLabel = shopButton.inventoryCount.AddComponent<UILabel>();

		GameObject scene = TestGame.RegisterPrefab("Scenes/PlayerSelectionScene");
		scene.AddComponent<UIRoot>();
		UIController uiController = scene.AddComponent<UIController>();
		GameObject boosters = TestGame.Child(scene, "Boosters");
		PurchaseMenuBase menu = boosters.AddComponent<PurchaseMenuBase>();
		uiController.defaultMenu = menu;
		menu.notEnoughCoinsMenu = TestGame.Child(scene, "NotEnoughCoins", false).AddComponent<MenuBase>();
		GameObject panel = TestGame.Child(boosters, "Panel");
		panel.AddComponent<UIPanel>();
		panel.AddComponent<UIDraggablePanel>();
		TestGame.Child(panel, "Grid").AddComponent<UIGrid>();
		panel.AddComponent<PowerupShopPanel>().powerupShopButton = button;
		TestGame.Child(scene, "Start").AddComponent<StartButton>();
	}

	[Fact]
	public void BoostersChosenBeforeTheRunActInIt()
	{
		RunScene.Prepare();
		RegisterBoosterShop();
		player.coins = 1000;
		player.GetUpgrade(310).level = 3;
		// Boosters 1005, 1007 and 1013 are owned before the shop opens, and 1006 is bought in it.
		foreach (int id in new[] {1005, 1007, 1013})
			player.AddItem(DescriptionDatabase.FindDescription<Description>(id).CreateItem());
		MainGame.preselectedPowerups.Clear();
		MainController.instance.SetRootScene("Scenes/PlayerSelectionScene");
		EngineHost.Step(2);
		Dictionary<int, PowerupShopButton> buttons = Object.FindObjectsOfType<PowerupShopButton>().ToDictionary(b => b.powerupDescription.id);
		// The shop lists seven boosters, and Extra Life (1006) costs 900.
		Assert.Equal(new[] {1005, 1006, 1007, 1010, 1011, 1012, 1013}, buttons.Keys.OrderBy(id => id));
		Assert.Equal("Extra Life", buttons[1006].nameLabel.text);
		Assert.Equal("900", buttons[1006].costLabel.text);
		System.Action<int> tap = id => UICamera.Notify(buttons[id].gameObject, "OnClick", null);

		tap(1006);
		// 1000 - 900 leaves 100, which is too little for 1011, so the not-enough-coins menu
		// appears.
		Assert.Equal(100, player.coins);
		tap(1011);
		Assert.True(GameObject.Find("NotEnoughCoins").activeSelf);
		tap(1013);
		// A second tap on 1013 deselects it, and the third selects it again.
		tap(1013);
		Assert.DoesNotContain(DescriptionDatabase.FindDescription<PowerupDescription>(1013), MainGame.preselectedPowerups);
		tap(1013);
		tap(1007);
		tap(1005);
		// The tap on 1005 leaves it out of the list. The order of selection is kept: 1006, 1013,
		// 1007.
		Assert.Equal(new[] {1006, 1013, 1007}, MainGame.preselectedPowerups.Select(d => d.id));
		Assert.Equal("booster_selected", buttons[1007].buttonBackgroundSprite.spriteName);

		UICamera.Notify(GameObject.Find("Start"), "OnClick", null);
		EngineHost.Step();
		MainGame main = MainGame.instance;
		int splats = 0;
		MainController.instance.AddGameEventListener<GameEvents.ScreenSplatterEvent>(e => splats++);
		RunScene.HitObstacle("Ink");
		Assert.Equal(1, splats);
		// When the run starts, the selected owned boosters are used up. Only the unselected 1005
		// is still owned, and with it not active an ink hit causes one splatter.
		Assert.Equal(new[] {1005}, player.ownedItems.Where(i => i.description is PowerupDescription).Select(i => i.description.id));
		Assert.Equal(2, penguin.jumpCount);
		TrackSections.TrackSectionDescription icicles = DescriptionDatabase.FindDescription<TrackSections.TrackSectionDescription>(215);
		// During the run the penguin has a jump count of 2 and the icicles section has half its
		// weight.
		Assert.Equal(icicles.weight / 2, icicles.GetWeight(main.levelContext));

		EngineHost.Step(10);
		EngineHost.PressKey(KeyCode.Space);
		EngineHost.Step(3);
		EngineHost.PressKey(KeyCode.Space);
		EngineHost.Step();
		// A second Space press 3 frames after the first lifts the upward speed above 8.5. A third
		// press does not.
		Assert.True(penguin.GetVelocity().y > 8.5f);
		EngineHost.Step(3);
		EngineHost.PressKey(KeyCode.Space);
		EngineHost.Step();
		Assert.True(penguin.GetVelocity().y < 8.5f);

		EngineHost.Step(60);
		RunScene.HitObstacle();
		RunScene.EndAnimation("ExtraLifeAnimation");
		// The first obstacle hit uses the extra life, so the penguin does not die and the
		// extra-life popup stays hidden. The next death reaches the popup.
		Assert.False(penguin.IsDead() || main.extraLifePopupMenu.gameObject.activeSelf);
		RunScene.DieToThePopup();
		RunScene.AssertNoException();

		splats = 0;
		RunScene.Start(false, () =>
		{
			MainGame.preselectedPowerups.Add(DescriptionDatabase.FindDescription<PowerupDescription>(1005));
			player.AddItem(MainGame.preselectedPowerups[0].CreateItem());
			MainController.instance.AddGameEventListener<GameEvents.ScreenSplatterEvent>(e => splats++);
		});
		RunScene.HitObstacle("Ink");
		// With 1005 preselected and owned, an ink hit causes no splatter.
		Assert.Equal(0, splats);
		RunScene.AssertNoException();

		main = RunScene.Start(true, () =>
		{
			player.AddItem(DescriptionDatabase.FindDescription<PowerupDescription>(1010).CreateItem());
			MainGame.preselectedPowerups.Add(DescriptionDatabase.FindDescription<PowerupDescription>(1012));
			player.AddItem(MainGame.preselectedPowerups[0].CreateItem());
		});
		// A tutorial start with 1012 preselected skips the tutorial, and 300 frames then run
		// without an exception.
		Assert.False(main.IsInTutorial());
		EngineHost.Step(300);
		RunScene.AssertNoException();
	}
}
