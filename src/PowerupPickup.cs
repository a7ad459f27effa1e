/*
 * On player contact, passes itself to the player object's OnPowerupPickup handler, then removes
 * itself and spawns an optional effect at its position.
 */
using UnityEngine;

public class PowerupPickup : MonoBehaviour
{
	public GameObject pickupParticleEffect;
	public int powerupDescriptionId;

	public void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			other.gameObject.SendMessage("OnPowerupPickup", this);

			Destroy(gameObject);
			
			if(pickupParticleEffect != null)
			{
				GameObject pickupParticleEffectGameObject = MainGame.instance.InstantiateEffectGameObject(pickupParticleEffect);
				pickupParticleEffectGameObject.transform.position = transform.position;
			}
		}
	}
}
