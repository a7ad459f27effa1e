/*
 * Runs the fish magnet while it is active. Restart shows the vacuum part, puts a magnet effect on
 * every fish pickup already in the scene, registers a pickup modifier with the fish pickup
 * generator and starts a looping sound on a new AudioSource. Finish undoes each of these, removing
 * the same modifier instance and destroying that AudioSource, so every Restart must be paired with
 * one Finish.
 */
using UnityEngine;

public class FishMagnetPowerup : ActivePowerup
{
	public AudioClip loopAudioClip;

	private AudioSource audioSource;

	private FishMagnetPickupModifier pickupModifier;

	public override void Restart()
	{
		base.Restart();
		PenguinParts.ShowPart(this.playerController.gameObject, PenguinParts.VACUUM);
		this.SetFishMagnetEffectOnAllFishPickups(true);
		// The instance is kept so that Finish can remove exactly the one that was added.
		this.pickupModifier = new FishMagnetPickupModifier(this);
		MainGame.instance.fishPickupGenerator.AddPickupModifier(this.pickupModifier);
		// A fresh AudioSource is added even when there is no clip, because Finish stops and
		// destroys it unconditionally.
		this.audioSource = base.gameObject.AddComponent<AudioSource>();
		if (this.loopAudioClip != null)
		{
			this.audioSource.loop = true;
			Utils.AudioUtils.PlaySound(this.audioSource, this.loopAudioClip);
		}
	}

	private void OnFishPickupGenerated(GameEvents.FishPickupGeneratedEvent fishPickupGeneratedEvent)
	{
		this.SetFishMagnetEffect(fishPickupGeneratedEvent.pickup, true);
	}

	public override void Finish()
	{
		base.Finish();
		PenguinParts.HidePart(this.playerController.gameObject, PenguinParts.VACUUM);
		this.SetFishMagnetEffectOnAllFishPickups(false);
		MainGame.instance.fishPickupGenerator.RemovePickupModifier(this.pickupModifier);
		this.audioSource.Stop();
		Object.Destroy(this.audioSource);
	}

	private void SetFishMagnetEffectOnAllFishPickups(bool enable)
	{
		GameObject[] fishPickups = GameObject.FindGameObjectsWithTag("FishPickup");
		foreach (GameObject fishPickup in fishPickups)
		{
			this.SetFishMagnetEffect(fishPickup, enable);
		}
	}

	public void SetFishMagnetEffect(GameObject fishPickup, bool enable)
	{
		// Checking for an existing effect makes enabling idempotent: a pickup that already has one
		// gets no second copy. Disabling a pickup without an effect does nothing.
		FishMagnetEffect fishMagnetEffect = fishPickup.GetComponentInChildren<FishMagnetEffect>();
		if (enable)
		{
			if (fishMagnetEffect == null)
			{
				// The effect is parented under the pickup so it moves with it and is found by
				// GetComponentInChildren on later calls.
				GameObjectDatabase.instance.InstantiateGameObject("PickupPrefabs/fish_magnet", fishPickup.transform);
			}
		}
		else if (fishMagnetEffect != null)
		{
			Object.Destroy(fishMagnetEffect.gameObject);
		}
	}
}
