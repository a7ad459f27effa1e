/*
 * Checks rules the game relies on, each in its own fact. They cover loading descriptions from XML
 * text, reading back a save and recovering from a truncated one, trimming a GameObjectPool below
 * its count, and a listener removing itself during its own dispatch. They also cover
 * round-tripping JSON nodes and evaluating a requirement group read from XML. Most facts first
 * start a game on a new data folder, build their input inline and check the result through the
 * same public calls the game uses.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using GameEvents;
using Requirements;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: loading the data, reading a save, sending events.
/// </summary>
public class RulesTests
{
	[Fact]
	public void DescriptionsFromXmlSkipUnknownElementsAndFindOnlyTheAskedType()
	{
		TestGame.Start(TestGame.NewDataFolder());
		// Counts the descriptions already loaded, so the XML below can be shown to add exactly
		// one.
		int count = DescriptionDatabase.FindDescriptions<Description>().Count;

		// The XML holds an element with an unknown tag, a comment and one Leaderboard; only the
		// Leaderboard may become a description, so the total grows to count + 1 and id 9001 stays
		// unknown.
		DescriptionDatabase.LoadFromXml("<descriptions><NoSuchThing id='9001'/><!-- a note --><Leaderboard id='9002' fixedPoints='2'><name>Laps</name></Leaderboard></descriptions>");

		Assert.Equal(count + 1, DescriptionDatabase.FindDescriptions<Description>().Count);
		Assert.Null(DescriptionDatabase.FindDescription(9001));
		Assert.Equal("Laps", DescriptionDatabase.FindDescription<LeaderboardDescription>(9002).name);
		// A typed lookup returns null when the id exists but its description is of another type.
		Assert.Null(DescriptionDatabase.FindDescription<DailyRewardDescription>(9002));
		List<LeaderboardDescription> leaderboards = DescriptionDatabase.FindDescriptions<LeaderboardDescription>();
		// The new leaderboard is expected last in the typed list and to be the very instance the
		// untyped lookup returns.
		Assert.Same(DescriptionDatabase.FindDescription(9002), leaderboards[leaderboards.Count - 1]);
	}

	[Fact]
	public void ASaveSkipsAnItemNoLongerKnownAndAnUnreadableSaveStartsAnew()
	{
		string dataPath = TestGame.NewDataFolder();
		MainController controller = TestGame.Start(dataPath);
		// Id 9999 has no loaded description, so this item is written to the save but has nothing
		// to match when the save is read back.
		PromoCodesItem gone = new PromoCodesItem(new Description {id = 9999});
		gone.AddCode("OLD");
		controller.localPlayer.AddItem(gone);
		PromoCodesItem codes = (PromoCodesItem)DescriptionDatabase.FindDescription<PromoCodesDescription>().CreateItem();
		codes.AddCode("KEPT");
		controller.localPlayer.AddItem(codes);
		controller.localPlayer.coins = 777;
		controller.SaveGame();

		// Starting again on the same folder reads the save above: coins return as 777, the unknown
		// item is dropped, and the known promo codes item keeps its claimed code.
		LocalPlayer player = TestGame.Start(dataPath).localPlayer;
		Assert.Equal(777, player.coins);
		Assert.False(player.OwnsItem(9999));
		Assert.True(((PromoCodesItem)player.FindItemWithDescriptionType<PromoCodesDescription>()).IsCodeClaimed("KEPT"));

		// Keeping only the first half of save.dat makes it unreadable; the game is expected to log
		// an exception and start with MainController.instance.defaultCoins instead of failing to
		// start.
		byte[] save = File.ReadAllBytes(Path.Combine(dataPath, "save.dat"));
		File.WriteAllBytes(Path.Combine(dataPath, "save.dat"), new List<byte>(save).GetRange(0, save.Length / 2).ToArray());
		player = TestGame.Start(dataPath).localPlayer;
		Assert.Equal(MainController.instance.defaultCoins, player.coins);
		Assert.Contains(EngineHost.log, line => line.StartsWith("Exception"));
	}

	[Fact]
	public void APoolCutBelowItsCountKeepsTheNewLimit()
	{
		TestGame.Start(TestGame.NewDataFolder());
		Utils.GameObjectPool pool = new Utils.GameObjectPool(new GameObject("Effect"), -1);
		List<GameObject> effects = new List<GameObject>();
		// Five objects are borrowed and all returned, so the pool holds five when its limit is
		// then cut to 2.
		for (int i = 0; i < 5; i++)
			effects.Add(pool.BorrowObject());
		effects.ForEach(pool.ReturnObject);

		pool.maxPoolObjects = 2;
		// One step lets the pool act on the new limit; only two of the five may still exist, since
		// a destroyed Unity object compares equal to null.
		EngineHost.Step();
		Assert.Equal(2, effects.FindAll(e => e != null).Count);
	}

	[Fact]
	public void AListenerMayRemoveItselfWhileItsEventIsSent()
	{
		EventDispatcher dispatcher = new EventDispatcher();
		List<string> heard = new List<string>();
		System.Action<GameStartEvent> once = null;
		// once removes itself from inside its own call, which the dispatcher must tolerate while
		// it is going through its listeners.
		once = gameStartEvent => { heard.Add("once"); dispatcher.RemoveEventListener(once); };
		System.Action<GameStartEvent> always = gameStartEvent => heard.Add("always");
		dispatcher.AddEventListener(once);
		// Adding once a second time must not make it run twice: across two dispatches heard is
		// expected to be once, always, always.
		dispatcher.AddEventListener(once);
		dispatcher.AddEventListener(always);

		GameStartEvent.Dispatch(dispatcher);
		GameStartEvent.Dispatch(dispatcher);

		Assert.Equal(new[] {"once", "always", "always"}, heard);
		dispatcher.RemoveEventListener(always);
		// With always removed no listener is left for GameStartEvent, so the twice-added once left
		// nothing behind either.
		Assert.False(dispatcher.HasEventListeners<GameStartEvent>());
	}

	[Fact]
	public void JsonNodesWriteJsonThatReadsBackAndNestedKeysAreFound()
	{
		// The url holds a quote, a backslash and a newline, so the writer must escape each one for
		// the text to read back equal.
		FacebookScoresJSONPictureDataNode picture = new FacebookScoresJSONPictureDataNode {url = "say \"hi\" \\ \n", is_silhouette = true};
		FacebookScoresJSONUserNode user = new FacebookScoresJSONUserNode {id = "7", picture = new FacebookScoresJSONPictureNode {data = picture}};
		FacebookScoresJSONUserNode read = new FacebookScoresJSONUserNode();
		// ToJSONString yields members without the enclosing object, so braces are added before
		// parsing.
		read.Initialize(global::MiniJSON.Json.Deserialize("{" + user.ToJSONString() + "}"));

		Assert.Equal("7", read.id);
		Assert.Equal(picture.url, read.picture.data.url);
		Assert.True(read.picture.data.is_silhouette);
		Utils.JSONUtils utils = new Utils.JSONUtils();
		// getFirstProperty must search through an array and nested objects to find key c three
		// levels down.
		Assert.Equal("x", utils.getFirstProperty(utils.DecodeJsonString("{\"a\":[{\"b\":{\"c\":\"x\"}}]}"), "c"));
	}

	[Fact]
	public void AnOrGroupFromXmlNeedsOneRequirementAndAnItemRequirementChecksItsItem()
	{
		MainGame main = RunScene.Start();
		XmlDocument document = new XmlDocument();
		// With type or, either child satisfies the group; 100000 is out of reach at the run's
		// start, so only owning item 3202 can satisfy it here.
		document.LoadXml("<requirements type='or'><AtLeastDistance distance='100000'/><OwnsItemInInventory itemId='3202'/></requirements>");
		RequirementGroup group = new RequirementGroup();
		group.InitializeFromXml(document.DocumentElement);
		Description cap = DescriptionDatabase.FindDescription(3202);
		Assert.False(group.IsSatisfied(main.levelContext));

		RunScene.player.AddItem(cap.CreateItem());
		Assert.True(group.IsSatisfied(main.levelContext));
		// The single item requirement and its negation must agree once the cap is owned.
		Assert.True(new OwnsItemInInventoryRequirement(cap).IsSatisfied(main.levelContext));
		Assert.False(new NotOwnsItemInInventoryRequirement(cap).IsSatisfied(main.levelContext));
	}
}
