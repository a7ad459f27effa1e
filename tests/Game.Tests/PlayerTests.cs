/*
 * Checks the LocalPlayer that TestGame.Start loads from a data folder. It covers the defaults on a
 * first start, the state that SaveGame writes to save.dat and a second Start restores, and how a
 * purchase at its limit and a refund behave across a save.
 */
using System.IO;
using System.Linq;
using Achievements;
using Achievements.Descriptions;
using Item;
using UnityEngine;
using Upgrades.Descriptions;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void FirstStartGivesTheDefaultPlayerAndSaveGameWritesIt()
	{
		string dataPath = TestGame.NewDataFolder();
		MainController controller = TestGame.Start(dataPath);
		LocalPlayer player = controller.localPlayer;

		// A new player has the controller's default coins, every upgrade description at level 0,
		// one achievement per achievement description with none completed, and an unclaimed daily
		// reward.
		Assert.Equal(controller.defaultCoins, player.coins);
		Assert.False(PenguinDatabase.penguinDescriptions.Single(penguin => penguin.isDefault).RequiresUnlock());
		Assert.Equal(DescriptionDatabase.FindDescriptions<UpgradeDescription>().Count, player.upgradeGroup.upgrades.Length);
		Assert.All(player.upgradeGroup.upgrades, upgrade => Assert.Equal(0, upgrade.level));
		Assert.False(player.dailyReward.claimed);
		Assert.Equal(DescriptionDatabase.FindDescriptions<AchievementDescription>().Count, player.achievementManager.achievements.Count);
		Assert.DoesNotContain(player.achievementManager.achievements, achievement => achievement.IsCompleted());

		// Start alone writes no save file; save.dat appears only after SaveGame.
		Assert.False(File.Exists(Path.Combine(dataPath, "save.dat")));
		controller.SaveGame();
		Assert.True(File.Exists(Path.Combine(dataPath, "save.dat")));
	}

	[Fact]
	public void SaveAndLoadKeepTheProgress()
	{
		string dataPath = TestGame.NewDataFolder();
		MainController controller = TestGame.Start(dataPath);
		LocalPlayer player = controller.localPlayer;
		player.coins = 1234;
		player.ReportNewScore(321f);
		BaseItem owned = DescriptionDatabase.FindDescription(1001).CreateItem();
		player.AddItem(owned);
		BaseItem worn = DescriptionDatabase.FindDescription(3202).CreateItem();
		player.AddItem(worn);
		player.AddUsedItem(worn);
		player.GetUpgrade(302).level = 2;
		player.dailyReward.Update();
		player.dailyReward.Claim();
		// The game-over event is dispatched so the fish achievement has some progress, which is
		// compared again after the reload.
		GameEvents.GameOverEvent.Dispatch(controller.gameEventDispatcher, 400f, 25, 3);
		float fishProgress = player.achievementManager.achievements.Single(achievement => achievement is CollectFishAchievement).percentCompleted;
		Assert.True(fishProgress > 0);
		controller.SaveGame();

		player = TestGame.Start(dataPath).localPlayer;
		Assert.Equal(1234, player.coins);
		Assert.Equal(321f, player.highScore);
		Assert.True(player.OwnsItem(1001));
		// Item 1001 was added but not worn, while 3202 was both added and worn, and the reload
		// keeps that difference.
		Assert.False(player.IsItemUsed(DescriptionDatabase.FindDescription(1001)));
		Assert.True(player.IsItemUsed(DescriptionDatabase.FindDescription(3202)));
		Assert.Equal(2, player.GetUpgrade(302).level);
		Assert.True(player.dailyReward.claimed);
		Assert.Equal(fishProgress, player.achievementManager.achievements.Single(achievement => achievement is CollectFishAchievement).percentCompleted);
		// Unlike the other tests, this one also fails on log lines that start with Error.
		Assert.DoesNotContain(EngineHost.log, line => line.StartsWith("Exception") || line.StartsWith("Error"));
	}

	[Fact]
	public void AnItemAtItsLimitIsNotBoughtAndARefundedWornOneStaysGoneAfterASave()
	{
		string dataPath = TestGame.NewDataFolder();
		MainController controller = TestGame.Start(dataPath);
		LocalPlayer player = controller.localPlayer;
		player.coins = 5000;
		Description cap = DescriptionDatabase.FindDescription(3202);
		BaseItem worn = cap.CreateItem();
		Assert.True(player.PurchaseItem(worn));
		// Buying the same description a second time is refused. Only one purchase is charged: 5000
		// - 1500 = 3500.
		Assert.False(player.PurchaseItem(cap));
		Assert.Equal(3500, player.coins);

		player.AddUsedItem(worn);
		Assert.True(player.RefundItem(worn));
		controller.SaveGame();

		player = TestGame.Start(dataPath).localPlayer;
		// The refund brings the coins back to 5000, and after the save and reload the refunded cap
		// is neither owned nor worn.
		Assert.Equal(5000, player.coins);
		Assert.False(player.OwnsItem(cap) || player.IsItemUsed(cap));
	}
}
