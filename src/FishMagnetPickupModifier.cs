/*
 * Pickup modifier that passes each pickup to the stored FishMagnetPowerup with true, then returns
 * that same object.
 */
using UnityEngine;

public class FishMagnetPickupModifier : PickupModifier {

	public FishMagnetPowerup fishMagnetPowerup;

	public FishMagnetPickupModifier(FishMagnetPowerup fishMagnetPowerup)
	{
		this.fishMagnetPowerup = fishMagnetPowerup;
	}

	public override GameObject ModifyPickup(GameObject pickup)
	{
		fishMagnetPowerup.SetFishMagnetEffect(pickup, true);
		return pickup;
	}
}
