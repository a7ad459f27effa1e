/*
 * Shown once the current weekly challenge is complete: it looks up the challenge that becomes
 * active at the current one's end time and shows that challenge's title and token icon. It also
 * counts down to the current challenge's end, in days, or in hours (never below 0) when less than
 * a day is left.
 */
using UnityEngine;
using Utils;

public class NextChallengeMenu : MonoBehaviour {
	public UILabel titleLabel;
	public UILabel timeLeftLabel;
	public Transform tokenIconContainer;

	private WeeklyChallengeDescription nextWeeklyChallengeDescription;

	private void Awake () {

	}
	
	private void Start () {
	}
	
	private void OnEnable() {
        AnalyticsManager.LogScreen("Challenge Screen");
	}
	
	private void OnDisable() {
		GameObjectUtils.DestroyAllChildren(tokenIconContainer);
	}
	
	public MenuBase menuBase { get { return GetComponent<MenuBase>(); } }
	
	public void ShowNextWeeklyChallenge(WeeklyChallenge currentWeeklyChallenge) {
		this.nextWeeklyChallengeDescription = WeeklyChallengeDatabase.GetActiveChallengeDescription(currentWeeklyChallenge.endTime);

		titleLabel.text = LocalizationUtils.Get(nextWeeklyChallengeDescription.title);

		timeLeftLabel.gameObject.SetActive(true);
		// Next challenge is in {0} timeLeft
		System.TimeSpan timeLeft = currentWeeklyChallenge.endTime - System.DateTime.Now;
		int days = (int)timeLeft.TotalDays;
		if (days <= 0) {
			LocalizationUtils.SetReplacementText("hours", Mathf.Max((int)timeLeft.TotalHours, 0).ToString());
			timeLeftLabel.text = LocalizationUtils.Get("NextChallengeInHours");
		} else {
			LocalizationUtils.SetReplacementText("days", days.ToString());
			timeLeftLabel.text = LocalizationUtils.Get("NextChallengeInDays");
		}

		// Old icons are cleared first so that repeated shows don't stack them.
		GameObjectUtils.DestroyAllChildren(tokenIconContainer);
		GameObjectDatabase.instance.InstantiateGameObject(nextWeeklyChallengeDescription.tokenIcon, tokenIconContainer);

		menuBase.Activate();
	}
}
