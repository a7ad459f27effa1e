/*
 * Pulls its parent object toward the player once the player enters its trigger. OnTriggerEnter
 * records the player and switches the trigger off so it fires once, and LateUpdate then moves the
 * parent every frame.
 */
using UnityEngine;

public class FishMagnetEffect : MonoBehaviour
{
		private MonsterController playerController;
		private Transform target;
		private Transform thisTransform;
		private Transform parentTransform;

		public void Start ()
		{
				this.thisTransform = this.transform;
				this.parentTransform = this.transform.parent;
		}
	
		public void OnDisable ()
		{
			Destroy(this.gameObject);
		}

		public void LateUpdate ()
		{
				if (target != null) {
						// Each frame closes deltaTime*10 of the gap, for example 0.2 of it at 0.02
						// s, then adds half the player's velocity times deltaTime so the parent
						// keeps pace.
						this.parentTransform.position = Vector3.Lerp (thisTransform.position, target.position, Time.deltaTime * 10f) + playerController.GetVelocity () / 2 * Time.deltaTime;
				}
		}

		public void OnTriggerEnter (Collider other)
		{
				if (other.gameObject.tag == "Player") {
						this.playerController = other.gameObject.GetComponent<MonsterController>();
						this.target = other.transform;
						GetComponent<Collider>().enabled = false;
				}
		}
}
