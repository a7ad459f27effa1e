/*
 * Collectible fish that reports itself to the player on contact, goes back through pool-aware
 * destroy, and spawns particles plus a flycon aimed at the coin icon. Awake records the pose so
 * OnDisable can restore it for reuse.
 */
using UnityEngine;

public class FishPickup : MonoBehaviour {

	public int coins = 1;
	public GameObject flycon;
	private Vector3 defaultScale;
	private Quaternion defaultRotation;

	public void Awake() {
		defaultScale = transform.localScale;
		defaultRotation = transform.rotation;
	}

	public void OnEnable() {
		// Disabling a leftover FishMagnetEffect fires its OnDisable, which destroys that effect
		// object, so a re-enabled pickup starts without a magnet.
		FishMagnetEffect fishMagnetEffect = GetComponentInChildren<FishMagnetEffect>();
		if(fishMagnetEffect != null) {
			fishMagnetEffect.enabled = false;
			fishMagnetEffect.gameObject.collider.enabled = false;
		}
	}

	public void OnDisable() {
		transform.localScale = defaultScale;
		transform.rotation = defaultRotation;
	}

	public void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player") {
			other.gameObject.SendMessage("OnPickup", this);
			Destroy();
			
			GameObject pickupParticles = MainGame.instance.InstantiateEffectGameObject("ParticlePrefabs/pickup_particles");
			// The particles appear 4 units ahead of the player along the player's forward axis.
			pickupParticles.transform.position = transform.position + other.transform.forward * 4;
			GameObject pickupFlycon = MainGame.instance.InstantiateEffectGameObject(flycon);
			FishPickupFlycon fishFlycon = pickupFlycon.GetComponent<FishPickupFlycon>();
			fishFlycon.startPosition = this.transform.position;
			fishFlycon.targetTransform = MainGame.instance.coinIcon.transform;
			fishFlycon.Restart();
		}			
	}

	public void Destroy() {
		Utils.GameObjectUtils.GameObjectPoolAwareDestroy(gameObject);
	}
}
