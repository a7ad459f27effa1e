/*
 * Fish pickup type worth 2 fish, naming its pickup and flycon prefabs.
 */
using UnityEngine;

public class GreenFishPickupDescription : FishPickupDescription
{
	public GreenFishPickupDescription()
	{
		id = 402;
		prefabName = "PickupPrefabs/fish_pickup2";
		flyconPrefabName = "PickupPrefabs/fish_pickup2_flycon";
		fishCount = 2;
	}
}
