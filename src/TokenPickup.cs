/*
 * Pooled token that, when the player touches it, adds one to the game's token count and returns
 * its target object to the pool. Awake records the starting scale and rotation, and OnDisable
 * restores them so a reused token starts unchanged.
 */
using UnityEngine;

public class TokenPickup : MonoBehaviour
{
	public AudioClip pickupSound;
	public GameObject pickupParticleEffect;
	public GameObject gameObjectToDestroy;

	Vector3 defaultScale;
	Quaternion defaultRotation;

	public void Awake()
	{
		defaultScale = transform.localScale;
		defaultRotation = transform.rotation;

		// Without an assigned target, the token removes its own object.
		if (gameObjectToDestroy == null) {
			gameObjectToDestroy = gameObject;
		}
	}

	public void OnDisable()
	{
		transform.localScale = defaultScale;
		transform.rotation = defaultRotation;
	}

	public void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			MainGame.instance.tokens++;
			Destroy();

			if(pickupParticleEffect != null)
			{
				GameObject pickupParticleEffectGameObject = MainGame.instance.InstantiateEffectGameObject(pickupParticleEffect);
				pickupParticleEffectGameObject.transform.position = transform.position;
			}
			
			if(pickupSound != null)
			{
				Utils.AudioUtils.PlaySoundOneShot(MainGame.instance.playerController.audio, pickupSound);
			}
		}
	}

	public void Destroy()
	{
		Utils.GameObjectUtils.GameObjectPoolAwareDestroy (gameObjectToDestroy);
	}
}
