using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the five fish pickup descriptions and places fish on the track, each of a type drawn by
/// its appear chance and passed through the active pickup modifiers.
/// </summary>
public class FishPickupGenerator {
	public static List<FishPickupDescription> fishPickupDescriptions = new List<FishPickupDescription> {
		new YellowFishPickupDescription(),
		new GreenFishPickupDescription(),
		new BlueFishPickupDescription(),
		new RedFishPickupDescription(),
		new DoubleYellowFishPickupDescription()
	};

	public static FishPickupDescription defaultFishPickupDescription = fishPickupDescriptions[0];

	private List<PickupModifier> pickupModifiers = new List<PickupModifier>();

	/// <summary>
	/// Registers these very instances, which the fish upgrade compares by reference.
	/// </summary>
	public static void RegisterDescriptions() {
		DescriptionDatabase.RegisterDescriptions(fishPickupDescriptions.ToArray());
	}

	public static T GetFishPickupDescription<T>() where T : FishPickupDescription {
		return fishPickupDescriptions.Find(description => description is T) as T;
	}

	public void Reset() {
		pickupModifiers.Clear();
	}

	public void AddPickupModifier(PickupModifier pickupModifier) {
		pickupModifiers.Add(pickupModifier);
	}

	public void RemovePickupModifier(PickupModifier pickupModifier) {
		pickupModifiers.Remove(pickupModifier);
	}

	/// <summary>
	/// Each other type gets a roll against its appear percentage, in list order; the default fish
	/// when none succeeds.
	/// </summary>
	private FishPickupDescription PickFishPickupDescription(LevelContext levelContext) {
		foreach (FishPickupDescription fishPickupDescription in fishPickupDescriptions) {
			if (fishPickupDescription != defaultFishPickupDescription && Random.value * 100f < fishPickupDescription.GetAppearPercentage(levelContext)) {
				return fishPickupDescription;
			}
		}
		return defaultFishPickupDescription;
	}

	public GameObject GenerateFishPickup(LevelContext levelContext, Vector3 position, Transform parent) {
		return CreateFishPickup(PickFishPickupDescription(levelContext), position, parent);
	}

	/// <summary>
	/// Puts a pickup of the given type in place of the old one.
	/// </summary>
	public GameObject SwapFishPickup(FishPickupDescription fishPickupDescription, GameObject oldPickup) {
		GameObject pickup = CreateFishPickup(fishPickupDescription, oldPickup.transform.position, oldPickup.transform.parent);
		Utils.GameObjectUtils.GameObjectPoolAwareDestroy(oldPickup);
		return pickup;
	}

	private GameObject CreateFishPickup(FishPickupDescription fishPickupDescription, Vector3 position, Transform parent) {
		GameObject pickup = GameObjectDatabase.instance.InstantiateGameObject(fishPickupDescription.prefabName, parent);
		pickup.transform.position = position;
		pickup.tag = "FishPickup";
		FishPickup fishPickup = pickup.GetComponent<FishPickup>();
		if (fishPickup != null) {
			fishPickup.coins = fishPickupDescription.fishCount;
		}
		foreach (PickupModifier pickupModifier in pickupModifiers) {
			pickup = pickupModifier.ModifyPickup(pickup);
		}
		GameEvents.FishPickupGeneratedEvent.Dispatch(MainController.instance.gameEventDispatcher, pickup);
		return pickup;
	}
}
