/*
 * Opens the challenge screen: the active challenge's menu while that challenge is unfinished,
 * otherwise the next-challenge menu.
 */
using UnityEngine;

public class ShowChallengeMenuButton : MonoBehaviour {
	public ChallengeMenu challengeMenu;
	public NextChallengeMenu nextChallengeMenu;
	public GameObject newLabel;

	private void Start() {
		var activeWeeklyChallenge = WeeklyChallengeDatabase.GetActiveWeeklyChallenge(MainController.instance.localPlayer);
		var updatedWeeklyChallenge = WeeklyChallengeDatabase.UpdateWeeklyChallenge(MainController.instance.localPlayer);

		// The "new" marker shows when the update returns a different challenge object from the one
		// that was active before it.
		newLabel.SetActive(activeWeeklyChallenge != updatedWeeklyChallenge);
	}

	private void OnClick () {
		var weeklyChallenge = WeeklyChallengeDatabase.GetActiveWeeklyChallenge(MainController.instance.localPlayer);

		if (!weeklyChallenge.IsCompleted()) {
			challengeMenu.ShowActiveWeeklyChallenge(weeklyChallenge, 0);
		}
		else {
			nextChallengeMenu.ShowNextWeeklyChallenge(weeklyChallenge);
		}
	}
}
