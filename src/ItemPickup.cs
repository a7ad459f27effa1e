/*
 * When the player enters its trigger, adds the described item to the items collected, then removes
 * itself and plays an optional effect and sound.
 */
using UnityEngine;

public class ItemPickup : MonoBehaviour
{
	public AudioClip pickupSound;
	public GameObject pickupParticleEffect;

	public int itemDescriptionId;

	public void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			// add item
			if(itemDescriptionId > 0)
			{
				// An id of zero or less, or an unknown id, skips the item but still removes the
				// pickup.
				Description itemDescription = DescriptionDatabase.FindDescription<Description>(itemDescriptionId);
				if(itemDescription != null)
				{
					MainGame.instance.itemsCollected.Add(itemDescription.CreateItem());
				}
			}
			
			Destroy(gameObject);

			if(pickupParticleEffect != null)
			{
				GameObject pickupParticleEffectGameObject = MainGame.instance.InstantiateEffectGameObject(pickupParticleEffect);
				// Destroy is deferred to the end of the frame, so this object's position is still
				// valid here.
				pickupParticleEffectGameObject.transform.position = transform.position;
			}
			
			if(pickupSound != null)
			{
				Utils.AudioUtils.PlaySoundOneShot(MainGame.instance.playerController.audio, pickupSound);
			}
		}
	}
}
