/*
 * Tests that start the game through TestGame on a new data folder and check what its first frame
 * sets up, how the intro scene hands over to the main menu, and what the console host prints; each
 * test gets its own folder, and TestGame turns off parallel runs, so the static state these tests
 * share is not touched by two at once.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartLoadsDataCountsLaunchesAndShowsTheIntro()
	{
		string dataPath = TestGame.NewDataFolder();
		MainController controller = TestGame.Start(dataPath);

		Assert.Equal("English", DescriptionDatabase.FindDescription<LocalizationDescription>().langId);
		Assert.Equal(1, Prefs.GetInt("GameLaunchCount", 0));
		Assert.True(Directory.Exists(Path.Combine(dataPath, "temp")));
		Assert.Equal("English", Localization.instance.currentLanguage);
		Assert.Equal("Scenes/IntroScene", controller.rootScenePath);

		// A second start on the same folder, after a fresh Reset, gives a count of 2, so the count
		// is kept in that folder and not in memory.
		TestGame.Start(dataPath);
		Assert.Equal(2, Prefs.GetInt("GameLaunchCount", 0));
	}

	[Fact]
	public void IntroGoesToTheMainMenuOnceItsAnimationStops()
	{
		string dataPath = TestGame.NewDataFolder();
		TestGame.Reset(dataPath);
		GameObject intro = TestGame.RegisterPrefab("Scenes/IntroScene");
		Animation animation = intro.AddComponent<Animation>();
		animation.clip = new AnimationClip {name = "intro", length = 2f};
		intro.AddComponent<IntroScene>().introAnimation = animation;
		TestGame.Launch();

		// The clip is 2 seconds long; the test expects 29 frames to leave it still playing and 69
		// frames in all to be past its end.
		EngineHost.Step(29);
		Assert.Equal("Scenes/IntroScene", MainController.instance.rootScenePath);

		EngineHost.Step(40);
		Assert.Equal("Scenes/MainMenuScene", MainController.instance.rootScenePath);

		// The button is built outside any scene; its click alone takes the root scene back to the
		// intro.
		GameObject button = new GameObject("IntroButton");
		button.AddComponent<IntroButton>();
		button.SendMessage("OnClick");
		Assert.Equal("Scenes/IntroScene", MainController.instance.rootScenePath);
	}

	[Fact]
	public void HostPrintsTheRootSceneItReached()
	{
		StringWriter output = new StringWriter();
		// Console output is captured for the assertion, then sent back to standard output so later
		// output does not keep going into this writer.
		Console.SetOut(output);
		// The host gets the data folder and a second argument, and writes the root scene it
		// reached.
		Program.Main(new string[] {TestGame.NewDataFolder(), "10"});
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) {AutoFlush = true});

		Assert.Contains("Root scene: Scenes/IntroScene", output.ToString());
	}
}
