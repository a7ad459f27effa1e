/*
 * Static registry of every penguin description. RegisterPenguins builds the list, replacing any
 * earlier one, and registers an array copy with DescriptionDatabase. The other methods read that
 * static list, so RegisterPenguins has to run before them.
 */
using System.Collections.Generic;
using UnityEngine;

public class PenguinDatabase
{
	public static List<PenguinDescription> penguinDescriptions;

	public static void RegisterPenguins()
	{
		// List order here is the order that GetAllPenguinDescriptions returns, and each
		// constructor receives its id at this point.
		penguinDescriptions = new List<PenguinDescription>();

		penguinDescriptions.Add (new BeaverPenguinDescription(2008));
		penguinDescriptions.Add (new MummyPenguinDescription(2011));
		penguinDescriptions.Add (new PumpkinPenguinDescription(2010));
		penguinDescriptions.Add (new PurplePenguinDescription(2002));
		penguinDescriptions.Add (new NinjaPenguinDescription(2009));
		penguinDescriptions.Add (new YellowPenguinDescription(2003));
		penguinDescriptions.Add (new BluePenguinDescription(2004));
		penguinDescriptions.Add (new CatPenguinDescription(2014));
		penguinDescriptions.Add (new XmasPenguinDescription(2012));
		penguinDescriptions.Add (new UnicornPenguinDescription(2015));
		penguinDescriptions.Add (new ReindeerPenguinDescription(2013));
		penguinDescriptions.Add (new PenzillaDescription(2005));
		penguinDescriptions.Add (new RobottoPenguinDescription(2006));
		penguinDescriptions.Add (new RedPenguinDescription(2001));
		penguinDescriptions.Add (new PlatypusPenguinDescription(2007));

		DescriptionDatabase.RegisterDescriptions (penguinDescriptions.ToArray());
	}

	public static PenguinDescription[] GetAllPenguinDescriptions()
	{
		// ToArray returns a new array, so callers cannot reorder or grow the list through it.
		return penguinDescriptions.ToArray ();
	}

	public static PenguinDescription[] GetAllPenguinDescriptionsInShop()
	{
		// Filters only on hideInShop, which excludes PenzillaDescription; the date window in
		// AvailableInShop is not applied here.
		return penguinDescriptions.FindAll (x => IsPenguinInShop (x)).ToArray();
	}

	private static bool IsPenguinInShop(PenguinDescription penguinDescription) {
		return !penguinDescription.hideInShop;
	}

	public static PenguinDescription FindPenguinDescription<T>()
	{
		return penguinDescriptions.Find (delegate (PenguinDescription arg) {
			// The is test also matches subclasses of T, and Find returns the first match in list
			// order, or null.
			return arg is T;
		});
	}
	
	public static int CountUnlockedLockedPenguins(LocalPlayer player)
	{
		int count = 0;
		foreach(PenguinDescription penguinDescription in penguinDescriptions) {
			// Counts penguins that need unlocking and that the player owns.
			if(penguinDescription.IsPurchasable() || penguinDescription.RequiresUnlock()) {
				if(player.OwnsItem(penguinDescription)) {
					count++;
				}
			}
		}
		return count;
	}	
}
