/*
 * Fish pickup type worth 4 fish that always appears while a fish frenzy is active.
 */
using UnityEngine;

public class RedFishPickupDescription : FishPickupDescription
{
	public RedFishPickupDescription()
	{
		id = 404;
		prefabName = "PickupPrefabs/fish_pickup4";
		flyconPrefabName = "PickupPrefabs/fish_pickup4_flycon";
		fishCount = 4;
	}

	public override float GetAppearPercentage (LevelContext levelContext)
	{
		MonsterController playerController = levelContext.GetPlayerController ();
		// Returns 100 during a frenzy; otherwise the base chance applies.
		if (playerController.HasActivePowerup<FishFrenzyPowerup> ()) {
			return 100;
		} else {
			return base.GetAppearPercentage(levelContext);
		}
	}
}
