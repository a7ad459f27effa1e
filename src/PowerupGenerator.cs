/*
 * Holds one static registry of powerup descriptions, built once in the static constructor, and
 * answers questions over it. It registers every description with DescriptionDatabase, filters for
 * in-game or in-shop ones, draws a random in-game one and finds one by type. Each filter rebuilds
 * its result from the list on every call, so flag changes on a description show up in later calls.
 */
using System;
using System.Collections.Generic;
using Powerups;
using Random = UnityEngine.Random;

public class PowerupGenerator
{
	public static List<PowerupDescription> powerupDescriptions;

	static PowerupGenerator()
	{
		// List order matters for GetPowerupDescription, which returns the first match.
		PowerupGenerator.powerupDescriptions = new List<PowerupDescription>();
		PowerupGenerator.powerupDescriptions.Add(new GiantPowerupDescription(1001));
		PowerupGenerator.powerupDescriptions.Add(new FishMagnetPowerupDescription(1003));
		PowerupGenerator.powerupDescriptions.Add(new FishFrenzyPowerupDescription(1004));
		PowerupGenerator.powerupDescriptions.Add(new RemoveInkPowerupDescription(1005));
		PowerupGenerator.powerupDescriptions.Add(new ExtraLifePowerupDescription(1006));
		PowerupGenerator.powerupDescriptions.Add(new LessIciclePowerupDescription(1007));
		PowerupGenerator.powerupDescriptions.Add(new FishCratePowerupDescription(1008));
		PowerupGenerator.powerupDescriptions.Add(new RocketPowerupDescription(1009));
		PowerupGenerator.powerupDescriptions.Add(new DoubleJumpPowerupDescription(1013));
		PowerupGenerator.powerupDescriptions.Add(new RocketBooster1PowerupDescription(1010));
		PowerupGenerator.powerupDescriptions.Add(new RocketBooster2PowerupDescription(1011));
		PowerupGenerator.powerupDescriptions.Add(new RocketBooster3PowerupDescription(1012));
		PowerupGenerator.powerupDescriptions.Add(new IngameExtraLifePowerupDescription(1014));
		PowerupGenerator.powerupDescriptions.Add(new FishDoublerPowerupDescription(1015));
	}

	public static void RegisterDescriptions()
	{
		foreach (PowerupDescription description in PowerupGenerator.powerupDescriptions)
		{
			DescriptionDatabase.RegisterDescription(description);
		}
	}

	public static PowerupDescription[] GetIngamePowerupDescriptions()
	{
		// Keeps only the descriptions flagged availableInGame, in list order.
		List<PowerupDescription> list = PowerupGenerator.powerupDescriptions.FindAll((PowerupDescription powerupDescription) => powerupDescription.availableInGame);
		return list.ToArray();
	}

	public static PowerupDescription[] GetInShopPowerupDescriptions()
	{
		// A description counts as in shop when it has a ShopBoosterComponent.
		List<PowerupDescription> list = PowerupGenerator.powerupDescriptions.FindAll(new Predicate<PowerupDescription>(PowerupGenerator.MatchInShopPowerupDescription));
		return list.ToArray();
	}

	private static bool MatchInShopPowerupDescription(PowerupDescription powerupDescription)
	{
		return powerupDescription.availableInShop;
	}

	public PowerupDescription generateNextIngamePowerupDescription(LevelContext levelContext)
	{
		PowerupDescription[] ingamePowerupDescriptions = PowerupGenerator.GetIngamePowerupDescriptions();
		// Random.Range with int bounds excludes the upper one, so each in-game description has an
		// equal chance of being picked. At least one in-game description must exist, or index 0 is
		// out of range.
		return ingamePowerupDescriptions[Random.Range(0, ingamePowerupDescriptions.Length)];
	}

	public static T GetPowerupDescription<T>() where T : PowerupDescription
	{
		// Matching uses is, so subclasses count: asking for RocketPowerupDescription returns the
		// plain rocket, which is added before the three booster subclasses.
		return PowerupGenerator.powerupDescriptions.Find((PowerupDescription powerupDescription) => powerupDescription is T) as T;
	}
}
