/*
 * Fish pickup variant that fixes its id, its pickup and flycon prefab paths, and a fishCount of 2.
 */
using UnityEngine;

public class DoubleYellowFishPickupDescription : FishPickupDescription {

	public DoubleYellowFishPickupDescription() : base()
	{
		id = 405;
		prefabName = "PickupPrefabs/fish_pickup5";
		flyconPrefabName = "PickupPrefabs/fish_pickup5_flycon";
		fishCount = 2;
	}
}
