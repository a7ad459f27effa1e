/*
 * Trigger that starts a tutorial with its text and icon when a live player enters, then
 * deactivates so it fires only once.
 */
using UnityEngine;

public class TutorialStart : MonoBehaviour {
	public string tutorialText;
	public string tutorialIconName;
	
	private void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player" && !MainGame.instance.playerController.IsDead()) {
			MainGame.instance.StartTutorial(tutorialText, tutorialIconName);
			gameObject.SetActive(false);
		}
	}
}
