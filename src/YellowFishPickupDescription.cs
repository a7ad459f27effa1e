/*
 * Fish pickup type worth 1 fish, naming its pickup and flycon prefabs.
 */
using UnityEngine;

public class YellowFishPickupDescription : FishPickupDescription
{
	public YellowFishPickupDescription()
	{
		id = 401;
		prefabName = "PickupPrefabs/fish_pickup1";
		flyconPrefabName = "PickupPrefabs/fish_pickup1_flycon";
		fishCount = 1;
	}
}
