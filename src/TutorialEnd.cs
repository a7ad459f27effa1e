/*
 * Trigger at the end of a tutorial: when the player enters, HasFailed, which subclasses may
 * override, restarts the tutorial; otherwise the tutorial completes if it is running and the
 * player is alive.
 */
using UnityEngine;
using System.Collections;

public class TutorialEnd : MonoBehaviour {
	public bool lastTutorial = false;
	
	private void OnTriggerEnter(Collider other) {
		
		if (other.gameObject.tag == "Player") {
			if (HasFailed()) { 
				MainGame.instance.RestartTutorial();
				
			} else if (MainGame.instance.IsInTutorial() && (!MainGame.instance.playerController.IsDead())) {
				StartCoroutine(CompleteTutorial());
			}
		}
	}
	
	public virtual bool HasFailed() {
		return false;
	}
	
	private IEnumerator CompleteTutorial() {
		// Wait until the player has gone through completely
		yield return new WaitForEndOfFrame();
		
		MainGame.instance.CompleteTutorial(lastTutorial);
		// Deactivation keeps the trigger from firing again.
		gameObject.SetActive(false);
	}
}
