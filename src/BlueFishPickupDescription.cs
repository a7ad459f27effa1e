/*
 * Fish pickup variant that fixes its id, its pickup and flycon prefab paths, and a fishCount of 3.
 */
using UnityEngine;

public class BlueFishPickupDescription : FishPickupDescription {

	public BlueFishPickupDescription() : base()
	{
		id = 403;
		prefabName = "PickupPrefabs/fish_pickup3";
		flyconPrefabName = "PickupPrefabs/fish_pickup3_flycon";
		fishCount = 3;
	}
}
