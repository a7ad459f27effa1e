/*
 * Builds the objects the run scene and its prefabs would supply, registers them so the game's own
 * scene load finds them, then drives whole runs one engine step at a time. RunScene.Start prepares
 * a new game and registrations, runs the caller's setup, and only then loads Scenes/MainGame, so
 * setup can change the player, listeners or the scene prefab before the run begins. The helpers
 * find objects by path under MainGame.instance, click through UICamera.Notify and deliver
 * collisions with SendMessage. RunTests uses them to check the track, pickups, death, extra lives,
 * pausing, banners and the tutorial, and each fact checks EngineHost.log for exception lines.
 */
using System.Collections.Generic;
using System.Linq;
using TrackSections;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds what the scene Scenes/MainGame and the run's prefabs hold (the engine's part) and starts a run.
/// </summary>
internal static class RunScene
{
	public static LocalPlayer player
	{
		get { return MainController.instance.localPlayer; }
	}

	/// <summary>
	/// Prepares a new game; setup runs before the run's scene comes in.
	/// </summary>
	public static MainGame Start(bool tutorial = false, System.Action setup = null)
	{
		// setup runs after the new game and registrations exist, so it can reach the local player
		// and the registered scene prefab, yet before the scene loads from that prefab.
		Prepare(tutorial);
		if (setup != null)
			setup();
		MainController.instance.SetRootScene("Scenes/MainGame");
		// One step loads the scene and starts MainGame; StartARun expects GameStartEvent to have
		// fired by the time this returns.
		EngineHost.Step();
		return MainGame.instance;
	}

	/// <summary>
	/// A new game on a new data folder, with the run's scene and prefabs registered.
	/// </summary>
	public static void Prepare(bool tutorial = false)
	{
		TestGame.Start(TestGame.NewDataFolder());
		// The tutorial preference is written before the scene loads; the tutorial fact shows the
		// run clears it once the tutorial ends.
		Prefs.SetValue("tutorial", tutorial);
		RegisterScene();
		RegisterPrefabs();
	}


	/// <summary>
	/// The UILabel is added before T, so callers can fetch it with GetComponent, as the milestone
	/// and big-text setup below do.
	/// </summary>
	static T Label<T>(GameObject parent, string name) where T : Component
	{
		GameObject child = TestGame.Child(parent, name);
		child.AddComponent<UILabel>();
		return child.AddComponent<T>();
	}

	static void RegisterScene()
	{
		// The scene is registered under its scene path so SetRootScene can instantiate it; the
		// child names here form the paths the tests use, such as UI/Hud/Score.
		GameObject scene = TestGame.RegisterPrefab("Scenes/MainGame");
		MainGame main = scene.AddComponent<MainGame>();
		GameObject player = TestGame.Child(scene, "Player");
		player.tag = "Player";
		player.AddComponent<CharacterController>();
		player.AddComponent<AudioSource>();
		main.playerController = player.AddComponent<MonsterController>();
		main.water = TestGame.Child(scene, "Water").transform;
		GameObject camera = TestGame.Child(scene, "MainCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		// All three camera behaviours start disabled; the tests expect StartCinematicCam active at
		// the start and MonsterChaseCamera after a revive, so the game itself picks which one
		// runs.
		foreach (CameraBehaviour behaviour in new CameraBehaviour[] {camera.AddComponent<MonsterChaseCamera>(), camera.AddComponent<StartCinematicCam>(), camera.AddComponent<RocketCamera>()})
			behaviour.enabled = false;

		GameObject ui = TestGame.Child(scene, "UI");
		UIController uiController = ui.AddComponent<UIController>();
		GameObject uiCamera = TestGame.Child(ui, "Camera");
		// A culling mask of 0 makes the UI camera render no layers.
		uiCamera.AddComponent<Camera>().cullingMask = 0;
		uiCamera.AddComponent<UICamera>();
		GameObject hud = main.hudPanel = TestGame.Child(ui, "Hud");
		uiController.defaultMenu = hud.AddComponent<MenuBase>();
		Label<ScoreLabel>(hud, "Score");
		Label<GameSessionCoinsLabel>(hud, "Coins");
		main.coinIcon = TestGame.Child(hud, "CoinIcon");
		DistanceMilestoneBanner milestone = Label<DistanceMilestoneBanner>(hud, "Milestone");
		milestone.distanceLabel = milestone.GetComponent<UILabel>();
		// No preset distances are given; the banner fact sets distanceInterval in its setup and
		// expects 50m once the score passes 50.
		milestone.presetDistances = new int[0];
		// The show clip is what the banner facts watch through isPlaying.
		Animate(milestone.gameObject, "show");
		Animate(TestGame.Child(hud, "Highscore"), "show").gameObject.AddComponent<HighscoreBanner>();

		// The pause, game-over, tutorial, friend-marker, extra-life and not-enough-coins panels
		// are created with false; the tests read their activeSelf to see when the game opens them.
		GameObject pauseMenu = main.settingsPanel = TestGame.Child(ui, "PauseMenu", false);
		pauseMenu.AddComponent<MenuBase>();
		TestGame.Child(pauseMenu, "Resume").AddComponent<ResumeGameButton>();
		main.pauseButton = TestGame.Child(hud, "Pause");
		// The pause button is linked to the pause menu's MenuBase, which PauseAndResume opens by
		// clicking UI/Hud/Pause.
		main.pauseButton.AddComponent<PauseButton>().pauseMenu = pauseMenu.GetComponent<MenuBase>();
		main.resumeCountDownPanel = TestGame.Child(ui, "ResumeCountDown");
		TestGame.Child(main.resumeCountDownPanel, "Label").AddComponent<UILabel>();
		main.resumeCountDownPanel.AddComponent<ResumeCountDown>();
		main.gameOverPanel = TestGame.Child(ui, "GameOver", false);
		Label<GameOverScoreLabel>(main.gameOverPanel, "Score");
		Label<AllTimeHighscoreLabel>(main.gameOverPanel, "Best");
		main.coinBalancePanel = TestGame.Child(ui, "CoinBalance");

		GameObject tutorial = TestGame.Child(ui, "Tutorial", false);
		main.tutorialPanel = tutorial.AddComponent<TutorialPanel>();
		main.tutorialPanel.tutorialTextLabel = tutorial.AddComponent<UILabel>();
		main.tutorialPanel.toHide = main.tutorialPanel.icons = new GameObject[0];
		main.bigTextPanel = Label<BigTextPanel>(ui, "BigText");
		main.bigTextPanel.label = main.bigTextPanel.GetComponent<UILabel>();
		main.friendScoreMarker = TestGame.Child(ui, "FriendMarker", false).AddComponent<FriendScoreMarker>();
		GameObject extraLife = TestGame.Child(ui, "ExtraLife", false);
		ExtraLifePopupMenu popup = main.extraLifePopupMenu = extraLife.AddComponent<ExtraLifePopupMenu>();
		// The popup reads its offer from description 1014, given as a string; its cost label reads
		// 2000 on a first death and 4000 on a second.
		popup.inGameExtraLifeDescriptionId = "1014";
		popup.costLabel = extraLife.AddComponent<UILabel>();
		popup.notEnoughCoinsMenu = TestGame.Child(ui, "NotEnoughCoins", false).AddComponent<MenuBase>();
		// Buy holds the popup directly; clicking UI/ExtraLife/Buy or Cancel is how the tests
		// choose.
		TestGame.Child(extraLife, "Buy").AddComponent<ExtraLifePopupMenuBuyButton>().extraLifePopupMenu = popup;
		TestGame.Child(extraLife, "Cancel").AddComponent<ExtraLifePopupMenuCancelButton>();
	}

	/// <summary>
	/// Track pieces with what the hazard sections look for in them (the others may stay blank), the
	/// tutorial pieces with their triggers, the fish and powerup pickups, the extra-life animations.
	/// </summary>
	static void RegisterPrefabs()
	{
		// The two extra-life animations only need to exist; EndAnimation destroys the spawned copy
		// to finish one.
		TestGame.RegisterPrefab("Powerup/ExtraLifeAnimation");
		TestGame.RegisterPrefab("Powerup/LifeLineAnimation");
		TestGame.RegisterPrefab(TrackSection.POWERUP_PICKUP_PREFAB_NAME).AddComponent<PowerupPickup>();
		// Each hazard piece gets children with a renderer and a clip: three icicles with fall, two
		// pillars with fall, one seal with jump.
		Pieces("Track/icicle_cave", "icicle", 3, "fall");
		Pieces("Track/ice_pillars", "pillar", 2, "fall");
		Pieces("Track/seal_hole", "seal", 1, "jump");
		// Steer and Jump give Track/tutorial_steer and Track/tutorial_jump; Start carries the text
		// key TutorialSteer or TutorialJump, and only the Jump piece's End is marked lastTutorial.
		foreach (string name in new[] {"Steer", "Jump"})
		{
			GameObject piece = TestGame.RegisterPrefab("Track/tutorial_" + name.ToLower());
			TestGame.Child(piece, "Start").AddComponent<TutorialStart>().tutorialText = "Tutorial" + name;
			TestGame.Child(piece, "End").AddComponent<TutorialEnd>().lastTutorial = name == "Jump";
		}
		// Each fish description's flycon prefab is registered first, because the pickup prefab on
		// the next line fetches it from GameObjectDatabase.
		foreach (FishPickupDescription description in FishPickupGenerator.fishPickupDescriptions)
		{
			TestGame.RegisterPrefab(description.flyconPrefabName).AddComponent<FishPickupFlycon>();
			TestGame.RegisterPrefab(description.prefabName).AddComponent<FishPickup>().flycon = GameObjectDatabase.instance.GetGameObject(description.flyconPrefabName);
		}
	}

	/// <summary>
	/// Children sit at y 3 and z 5, 10, 15 for counts of three; TheTrackGoesOn measures the
	/// player's distance to them when their clip starts.
	/// </summary>
	static void Pieces(string path, string childName, int count, string animationName)
	{
		GameObject piece = TestGame.RegisterPrefab(path);
		for (int i = 0; i < count; i++)
		{
			GameObject child = TestGame.Child(piece, childName);
			child.transform.localPosition = new Vector3(0, 3, 5 + 5 * i);
			child.AddComponent<MeshRenderer>();
			Animate(child, animationName);
		}
	}

	/// <summary>
	/// The clip is added under its own name and not played automatically, so isPlaying turns true
	/// only when game code starts it.
	/// </summary>
	public static Animation Animate(GameObject gameObject, string animationName)
	{
		Animation animation = gameObject.AddComponent<Animation>();
		animation.clip = new AnimationClip {name = animationName};
		animation.playAutomatically = false;
		animation.AddClip(animation.clip, animationName);
		return animation;
	}

	/// <summary>
	/// Steps until the animation object shows under the scene, then ends it as its last frame does.
	/// </summary>
	public static void EndAnimation(string name)
	{
		// Destroy in Unity takes effect at the end of the frame, so two steps follow to let it
		// finish and the game see the object gone.
		StepUntil(() => MainGame.instance.transform.Find(name) != null);
		Object.Destroy(MainGame.instance.transform.Find(name).gameObject);
		EngineHost.Step(2);
	}

	public static void StepUntil(System.Func<bool> condition)
	{
		// At most 3000 steps; the assertion then fails the fact instead of stepping forever when
		// the condition never holds.
		for (int i = 0; i < 3000 && !condition(); i++)
			EngineHost.Step();
		Assert.True(condition());
	}

	public static GameObject Find(string path)
	{
		return MainGame.instance.transform.Find(path).gameObject;
	}

	public static string Text(string path)
	{
		return Find(path).GetComponent<UILabel>().text;
	}

	public static void Click(string path)
	{
		// Sends OnClick as the UI camera would on a tap; the path is relative to the scene root,
		// e.g. UI/ExtraLife/Buy.
		UICamera.Notify(Find(path), "OnClick", null);
	}

	/// <summary>
	/// The engine's part of a collision: the trigger's OnTriggerEnter with the player's collider.
	/// </summary>
	public static void Touch(GameObject trigger)
	{
		trigger.SendMessage("OnTriggerEnter", MainGame.instance.playerController.collider);
	}

	public static void HitObstacle(string tag = "Obstacle")
	{
		// A new object named and tagged as given; its BoxCollider is passed to the player
		// controller's OnTriggerEnter, as a real hit would be.
		GameObject obstacle = new GameObject(tag);
		obstacle.tag = tag;
		MainGame.instance.playerController.SendMessage("OnTriggerEnter", obstacle.AddComponent<BoxCollider>());
	}

	/// <summary>
	/// Dies and waits until the extra-life popup is up and takes taps.
	/// </summary>
	public static void DieToThePopup()
	{
		HitObstacle();
		StepUntil(() => MainGame.instance.extraLifePopupMenu.gameObject.activeSelf);
		EngineHost.Step();
	}

	public static int[] SectionIds()
	{
		// Ids of the sections built now, in activeTrackSections order.
		return MainGame.instance.activeTrackSections.Select(s => s.trackSectionDescription.id).ToArray();
	}

	public static void AssertNoException()
	{
		// Gathers every logged line starting with Exception and shows them all as the failure
		// message.
		string[] exceptions = EngineHost.log.Where(l => l.StartsWith("Exception")).ToArray();
		Assert.True(exceptions.Length == 0, string.Join("\n", exceptions));
	}
}

public class RunTests
{
	static LocalPlayer player
	{
		get { return RunScene.player; }
	}

	static Vector3 position
	{
		// The player's world position through the controller's cached transform; the score is
		// compared with its z.
		get { return MainGame.instance.playerController.cachedTransform.position; }
	}

	[Fact]
	public void StartARun()
	{
		List<int> started = new List<int>();
		// The listener is added in setup, before the scene loads, so the GameStartEvent is caught
		// and records how many sections exist at that moment.
		MainGame main = RunScene.Start(true, () => MainController.instance.AddGameEventListener<GameEvents.GameStartEvent>(e => started.Add(RunScene.SectionIds().Length)));

		// One event with two sections built; with the tutorial on, the run starts on 200 with 220
		// and 221 next, counting built sections first and then queued ones.
		Assert.Equal(new[] {2}, started);
		Assert.Equal(200, main.currentTrackSection.trackSectionDescription.id);
		Assert.True(main.IsInTutorial());
		Assert.Equal(new[] {200, 220, 221}, RunScene.SectionIds().Concat(main.trackGenerator.nextTrackSectionDescriptions.Select(d => d.id)).Take(3));
		Assert.False(main.playerController.IsDead());
		// The player starts within the first unit of z.
		Assert.InRange(position.z, 0f, 1f);
		Assert.True(main.playerController.activePenguinDescription.isDefault);
		Assert.IsType<StartCinematicCam>(main.cameraBehaviour);
		RunScene.AssertNoException();
	}

	[Fact]
	public void TheTrackGoesOn()
	{
		MainGame main = RunScene.Start();
		// Hazard section ids mapped to the horizontal distance at which their hazard should start:
		// 25 for 215, 30 for 216, 20 for 218.
		Dictionary<int, float> hazards = new Dictionary<int, float> {{215, 25}, {216, 30}, {218, 20}};
		foreach (int id in hazards.Keys)
			main.trackGenerator.nextTrackSectionDescriptions.Add(DescriptionDatabase.FindDescription<TrackSectionDescription>(id));
		TrackSection first = main.activeTrackSections[0];
		List<TrackSection> built = new List<TrackSection>(main.activeTrackSections);
		Dictionary<TrackObjectAnimationPlayer, int> armed = new Dictionary<TrackObjectAnimationPlayer, int>();
		HashSet<int> fired = new HashSet<int>();
		for (int i = 0; i < 900; i++)
		{
			EngineHost.Step();
			TrackSection[] added = main.activeTrackSections.Where(s => !built.Contains(s)).ToArray();
			// Each step may add at most one section and must keep the count within maxSections.
			Assert.True(added.Length <= 1 && main.activeTrackSections.Count <= main.maxSections);
			built.AddRange(added);
			foreach (TrackSection section in added.Where(s => hazards.ContainsKey(s.trackSectionDescription.id)))
				armed[section.trackObjects[0].gameObject.GetComponentInChildren<TrackObjectAnimationPlayer>()] = section.trackSectionDescription.id;
			foreach (TrackObjectAnimationPlayer hazard in armed.Keys.ToArray())
			{
				Vector3 toHazard = hazard.transform.position - position;
				// Hidden means a renderer that exists and is disabled; only 215's hazard may be
				// hidden, and only until its clip plays.
				bool hidden = hazard.renderer != null && !hazard.renderer.enabled;
				int id = armed[hazard];
				Assert.Equal(id == 215 && !hazard.animation.isPlaying, hidden);
				if (hazard.animation.isPlaying)
				{
					// When the clip starts the player must be between distance - 1 and distance
					// away in x and z, e.g. 29 to 30 for 216; the hazard is then disarmed so it is
					// checked once.
					Assert.InRange(new Vector2(toHazard.x, toHazard.z).magnitude, hazards[id] - 1, hazards[id]);
					armed.Remove(hazard);
					fired.Add(id);
				}
			}
		}

		// Only the three queued hazard ids may appear among those seen firing.
		Assert.Superset(new HashSet<int>(hazards.Keys), fired);
		// The first section has been dropped and its first track object destroyed, so that object
		// compares equal to null.
		Assert.DoesNotContain(first, main.activeTrackSections);
		Assert.True(first.trackObjects[0].gameObject == null);
		TrackSection last = main.activeTrackSections.Last();
		// The track must reach visibleTrackLength past the score, measured to the last section's
		// end (its previous path length plus its own), unless the count is already at maxSections.
		Assert.True(last.totalPreviousPathLength + last.GetPathLength() - main.score >= main.visibleTrackLength || main.activeTrackSections.Count == main.maxSections);
		// From the sixth built section on, ids 200, 201, 220 and 221 must not appear and no id may
		// directly follow itself.
		int[] drawn = built.Skip(5).Select(s => s.trackSectionDescription.id).ToArray();
		Assert.DoesNotContain(drawn, id => id == 200 || id == 201 || id == 220 || id == 221);
		Assert.DoesNotContain(drawn.Zip(drawn.Skip(1)), pair => pair.First == pair.Second);
		// The score trails the player's z by at most half a unit, and the HUD shows it floored,
		// e.g. 123.8 as 123.
		Assert.InRange(main.score, position.z - 0.5f, position.z);
		Assert.Equal(Mathf.FloorToInt(main.score).ToString(), RunScene.Text("UI/Hud/Score"));
		RunScene.AssertNoException();
	}

	[Fact]
	public void CollectFishATokenAndAMysteryBox()
	{
		int fishEvents = 0;
		MainGame main = RunScene.Start(false, () =>
		{
			// Upgrade 301 is set to level 4 before the run; the run is then expected to hold at
			// least one fish worth more than one coin.
			player.GetUpgrade(301).level = 4;
			MainController.instance.AddGameEventListener<GameEvents.CollectFishEvent>(e => fishEvents++);
		});
		// Fish are found by their FishPickup tag; touching each adds its coins, so main.coins must
		// equal their sum and one CollectFishEvent fires per fish.
		FishPickup[] fish = GameObject.FindGameObjectsWithTag("FishPickup").Select(f => f.GetComponent<FishPickup>()).ToArray();
		Assert.Contains(fish, f => f.coins > 1);
		foreach (FishPickup f in fish)
			RunScene.Touch(f.gameObject);
		EngineHost.Step();
		Assert.Equal(fish.Sum(f => f.coins), main.coins);
		Assert.Equal(main.coins.ToString(), RunScene.Text("UI/Hud/Coins"));
		Assert.Equal(fish.Length, fishEvents);

		// A TokenPickup on a bare object is enough for one touch to add one token.
		RunScene.Touch(new GameObject("Token", typeof(TokenPickup)));
		Assert.Equal(1, main.tokens);
		GameObject box = new GameObject("MysteryBox");
		// Item 3401 must be collected as a MysteryBoxDescription item.
		box.AddComponent<ItemPickup>().itemDescriptionId = 3401;
		RunScene.Touch(box);
		Assert.NotNull(main.FindCollectedItem<MysteryBoxDescription>());
		RunScene.AssertNoException();
	}

	[Fact]
	public void DeathEndsTheRunAtGameOver()
	{
		GameEvents.GameOverEvent gameOver = null;
		MainGame main = RunScene.Start(false, () =>
		{
			// A stored best of 10 is beaten by this run, so the high score and leaderboard take
			// the new score.
			player.ReportNewScore(10);
			MainController.instance.AddGameEventListener<GameEvents.GameOverEvent>(e => gameOver = e);
		});
		EngineHost.Step(60);
		// Seven run coins reach the game-over event and the balance: 507 afterward means 500
		// before plus the 7 collected.
		main.coins = 7;
		RunScene.DieToThePopup();
		// The first extra-life offer of a run costs 2000.
		Assert.Equal("2000", main.extraLifePopupMenu.costLabel.text);

		RunScene.Click("UI/ExtraLife/Cancel");
		EngineHost.Step(2);
		float score = main.score;
		// After 60 steps plus the death the score is expected between 20 and 26.
		Assert.InRange(score, 20f, 26f);
		Assert.Equal(score, gameOver.finalScore);
		Assert.Equal(7, gameOver.coinsCollected);
		Assert.Equal(507, player.coins);
		Assert.Equal(score, player.highScore);
		Assert.Equal(score, MainController.instance.socialPlatformManager.localGameUser.GetHighScore(MainController.instance.distanceRunLeaderboardDescription));
		Assert.True(main.gameOverPanel.activeSelf && !main.hudPanel.activeSelf);
		// Both labels show the floored score with m, since this run is also the best.
		Assert.Equal(Mathf.FloorToInt(score) + "m", RunScene.Text("UI/GameOver/Score"));
		Assert.Equal(Mathf.FloorToInt(score) + "m", RunScene.Text("UI/GameOver/Best"));
		RunScene.AssertNoException();

		// Starting again from Application.persistentDataPath reads back what game over saved;
		// coins and best must both survive.
		TestGame.Start(Application.persistentDataPath);
		Assert.Equal(507, player.coins);
		Assert.Equal(score, player.highScore);
	}

	[Fact]
	public void AnExtraLifeRevivesThePlayer()
	{
		// 5000 coins pay for the first extra life at 2000 and leave 3000, short of the second
		// offer at 4000.
		MainGame main = RunScene.Start(false, () => player.coins = 5000);
		EngineHost.Step(100);
		RunScene.DieToThePopup();
		float fell = main.score;
		RunScene.Click("UI/ExtraLife/Buy");
		// Buying plays ExtraLifeAnimation; the revive is checked once that object has been ended.
		RunScene.EndAnimation("ExtraLifeAnimation");
		Assert.Equal(3000, player.coins);
		Assert.False(main.extraLifePopupMenu.gameObject.activeSelf);
		// The revived player stands at the start point of section 201 under the chase camera.
		Assert.Equal(201, main.currentTrackSection.trackSectionDescription.id);
		Assert.False(main.playerController.IsDead());
		Assert.Equal(main.currentTrackSection.startPoint.position, position);
		Assert.IsType<MonsterChaseCamera>(main.cameraBehaviour);
		EngineHost.Step();
		// After the revive the score may fall back at most 20 from where the player fell, never
		// below 0, e.g. a fall at 35 allows 15 or more.
		Assert.True(main.score >= Mathf.Max(0f, fell - 20f), main.score + " after falling at " + fell);

		EngineHost.Step(10);
		RunScene.DieToThePopup();
		// The second offer in the same run costs 4000; with 3000 coins Buy opens NotEnoughCoins
		// and leaves the balance unchanged.
		Assert.Equal("4000", main.extraLifePopupMenu.costLabel.text);
		RunScene.Click("UI/ExtraLife/Buy");
		Assert.True(RunScene.Find("UI/NotEnoughCoins").activeSelf);
		Assert.Equal(3000, player.coins);
		RunScene.AssertNoException();

		// A new run with upgrade 308 at level 1: one hit plays LifeLineAnimation instead of
		// opening the popup, the player goes on at section 201, and coins stay 500.
		main = RunScene.Start(false, () => player.GetUpgrade(308).level = 1);
		EngineHost.Step(30);
		RunScene.HitObstacle();
		RunScene.EndAnimation("LifeLineAnimation");
		Assert.False(main.playerController.IsDead() || main.extraLifePopupMenu.gameObject.activeSelf);
		Assert.Equal(201, main.currentTrackSection.trackSectionDescription.id);
		Assert.Equal(500, player.coins);
		RunScene.AssertNoException();
	}

	[Fact]
	public void PauseAndResume()
	{
		MainGame main = RunScene.Start();
		EngineHost.Step(5);
		RunScene.Click("UI/Hud/Pause");
		Assert.True(main.gamePaused && main.settingsPanel.activeSelf);
		// Pausing sets Time.timeScale to 0, so ten more steps leave the player where it was.
		Assert.Equal(0f, Time.timeScale);
		Vector3 paused = position;
		EngineHost.Step(10);
		Assert.Equal(paused, position);

		RunScene.Click("UI/PauseMenu/Resume");
		Assert.False(main.settingsPanel.activeSelf);
		// After Resume the countdown reads 3 after one step, then 2 and 1 thirty steps apart,
		// still paused; 31 more steps end it and restore timeScale to 1.
		foreach (string count in new[] {"3", "2", "1"})
		{
			EngineHost.Step(count == "3" ? 1 : 30);
			Assert.Equal(count, RunScene.Text("UI/ResumeCountDown/Label"));
			Assert.True(main.gamePaused);
		}
		EngineHost.Step(31);
		Assert.False(main.gamePaused || main.resumeCountDownPanel.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		EngineHost.Step();
		Assert.NotEqual(paused, position);

		// An application pause pauses the game, and coming back starts the resume countdown
		// instead of resuming at once.
		EngineHost.PauseApplication(true);
		Assert.True(main.gamePaused);
		EngineHost.PauseApplication(false);
		Assert.True(main.resumeCountDownPanel.activeSelf);
		RunScene.AssertNoException();
	}

	[Fact]
	public void RunBannersShowMilestonesAndANewBest()
	{
		// The interval is set on the registered scene prefab, so this must run as setup, before
		// the scene is loaded from it.
		System.Action milestoneEvery50 = () => GameObjectDatabase.instance.GetGameObject("Scenes/MainGame").GetComponentInChildren<DistanceMilestoneBanner>().distanceInterval = 50;
		MainGame main = RunScene.Start(false, () =>
		{
			player.ReportNewScore(30);
			milestoneEvery50();
		});
		Animation best = RunScene.Find("UI/Hud/Highscore").animation;
		// With a best of 30 the highscore banner is idle just below 30 and plays once the score
		// passes 31 and one more step runs.
		RunScene.StepUntil(() => main.score > 29);
		Assert.False(best.isPlaying);
		RunScene.StepUntil(() => main.score > 31);
		EngineHost.Step();
		Assert.True(best.isPlaying);
		Assert.Equal("", RunScene.Text("UI/Hud/Milestone"));
		RunScene.StepUntil(() => main.score > 50);
		EngineHost.Step();
		Assert.Equal("50m", RunScene.Text("UI/Hud/Milestone"));
		Assert.True(RunScene.Find("UI/Hud/Milestone").animation.isPlaying);
		RunScene.AssertNoException();

		// In a tutorial run no milestone shows even past 51.
		main = RunScene.Start(true, milestoneEvery50);
		RunScene.StepUntil(() => main.score > 51);
		Assert.Equal("", RunScene.Text("UI/Hud/Milestone"));
	}

	[Fact]
	public void TheTutorialRestartsAtItsCheckpointAndEndsForGood()
	{
		MainGame main = RunScene.Start(true);
		// Waits for the steer piece, 220, then touches its Start trigger to show the text; the
		// checkpoint is read right after.
		RunScene.StepUntil(() => main.currentTrackSection.trackSectionDescription.id == 220);
		EngineHost.Step(5);
		RunScene.Touch(main.currentTrackSection.trackObjects[0].gameObject.transform.Find("Start").gameObject);
		Assert.Equal("Tilt to steer", main.tutorialPanel.tutorialTextLabel.text);
		Vector3 checkpoint = main.tutorialRestartPosition;
		EngineHost.Step(10);
		RunScene.HitObstacle();
		// 46 steps after the hit the player is alive again at the checkpoint, not dead, with Try
		// again! shown.
		EngineHost.Step(46);
		Assert.False(main.playerController.IsDead());
		Assert.Equal(checkpoint, position);
		Assert.Equal("Try again!", main.bigTextPanel.label.text);

		RunScene.StepUntil(() => main.currentTrackSection.trackSectionDescription.id == 221);
		RunScene.Touch(main.currentTrackSection.trackObjects[0].gameObject.transform.Find("End").gameObject);
		EngineHost.Step();
		// Touching the last piece's End clears the tutorial flag, so GetBool with a default of
		// true now reads false.
		Assert.False(main.IsInTutorial() || Prefs.GetBool("tutorial", true));
		Assert.Equal("Tutorial completed!", main.bigTextPanel.label.text);
		RunScene.AssertNoException();

		// Leaving for the selection scene and loading the run again starts it without the
		// tutorial, so 220 and 221 no longer appear.
		MainController.instance.SetRootScene("Scenes/PlayerSelectionScene");
		MainController.instance.SetRootScene("Scenes/MainGame");
		EngineHost.Step(100);
		Assert.False(MainGame.instance.IsInTutorial());
		Assert.DoesNotContain(RunScene.SectionIds(), id => id == 220 || id == 221);
	}
}
