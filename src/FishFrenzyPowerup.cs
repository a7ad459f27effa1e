/*
 * Turns every fish pickup in the scene into the frenzy type on Restart and back into the default
 * type on Finish.
 */
using UnityEngine;
using Powerups;

public class FishFrenzyPowerup : ActivePowerup
{
	public FishFrenzyPowerup ()
	{
	}

	public override void Restart ()
	{
		base.Restart ();
		ReplaceFishPickup (fishFrenzyPowerupDescription.fishFrenzyPickupDescription);
	}

	public FishFrenzyPowerupDescription fishFrenzyPowerupDescription
	{
		get
		{
			return powerupDescription as FishFrenzyPowerupDescription;
		}
	}

	public override void Finish ()
	{
		base.Finish ();
		ReplaceFishPickup (FishPickupGenerator.defaultFishPickupDescription);
	}
	
	private void ReplaceFishPickup (FishPickupDescription fishPickupDescription)
	{
		// Only pickups tagged FishPickup that exist at this moment are swapped, each one through
		// the fish pickup generator.
		GameObject[] fishPickupGameObjects = GameObject.FindGameObjectsWithTag ("FishPickup");
		foreach (GameObject fishPickupGameObject in fishPickupGameObjects) {
			MainGame.instance.fishPickupGenerator.SwapFishPickup(fishPickupDescription, fishPickupGameObject);
		}
	}
}
