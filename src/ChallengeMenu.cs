/*
 * Shows the active weekly challenge and animates pending tokens being added, opening each reward
 * as its threshold is crossed. ShowActiveWeeklyChallenge stores the challenge and the token count,
 * fills the labels and reward rows, then starts AddTokens. displayTokens is a fractional counter
 * that runs ahead of the challenge's integer token count, and only the whole part of the gap is
 * committed. The OK button stays hidden while tokens remain.
 */
using UnityEngine;
using System.Collections;
using Utils;

public class ChallengeMenu : MonoBehaviour {
	public UILabel titleLabel;
	public UILabel instructionLabel;
	public UILabel timeLeftLabel;
	public UILabel tokensLeftLabel;
	public ChallengeRewardEntry[] challengeRewardEntries;
	public GameObject progressBar;
	public ChallengeMysteryBoxOpen challengeMysteryBoxOpen;
	public ChallengeMysteryBoxOpen challengeItemOpen;
	public Transform tokenIconContainer;
	public AudioClip rewardAudioClip;
	public GameObject okButton;
	
	private WeeklyChallenge weeklyChallenge;
	private int tokensToAdd;
	private float displayTokens;
	
	/// <summary>
	/// Display tokens per second; at 60 fps that is about 0.13 per frame.
	/// </summary>
	private float addTokenSpeed = 8f;
	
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

	public void ShowActiveWeeklyChallenge(WeeklyChallenge weeklyChallenge, int tokensToAdd) {
		this.weeklyChallenge = weeklyChallenge;
		this.tokensToAdd = tokensToAdd;
		this.displayTokens = weeklyChallenge.tokens;

		RefreshLabels();

		for (int i = 0; i < challengeRewardEntries.Length; i++) {
			// Rows with an index below claimedRewards start as claimed; with claimedRewards 2,
			// rows 0 and 1 show as claimed.
			challengeRewardEntries[i].SetChallengeRewardItem(weeklyChallenge.rewardItems[i], weeklyChallenge.claimedRewards > i);
		}

		GameObjectUtils.DestroyAllChildren(tokenIconContainer);
		GameObjectDatabase.instance.InstantiateGameObject(weeklyChallenge.weeklyChallengeDescription.tokenIcon, tokenIconContainer);

		okButton.SetActive(tokensToAdd == 0);

		RefreshProgress();

		menuBase.Activate();
		StartCoroutine(AddTokens());
	}

	public void RefreshLabels() {
		titleLabel.text = LocalizationUtils.Get(weeklyChallenge.weeklyChallengeDescription.title);

        instructionLabel.gameObject.SetActive(true);
		LocalizationUtils.SetReplacementText("tokenName", LocalizationUtils.Get(weeklyChallenge.weeklyChallengeDescription.tokenName));
		instructionLabel.text = LocalizationUtils.Get("CollectTokensToWin");
				
		timeLeftLabel.gameObject.SetActive(true);

		System.TimeSpan timeLeft = weeklyChallenge.GetTimeLeft(System.DateTime.Now);
		// The cast truncates, so 1.9 days shows as 1 day and 0.9 days falls to the hours text; the
		// hours never go below 0.
		int days = (int)timeLeft.TotalDays;
		if (days <= 0) {
			LocalizationUtils.SetReplacementText("hours", Mathf.Max((int)timeLeft.TotalHours, 0).ToString());
			timeLeftLabel.text = LocalizationUtils.Get("ChallengeHoursLeft");
		} else {
			LocalizationUtils.SetReplacementText("days", days.ToString());
			timeLeftLabel.text = LocalizationUtils.Get("ChallengeDaysLeft");
		}
	}

	public void RefreshProgressBar() {
		// Each reward threshold owns an equal share of the bar; with four rewards, each share is
		// 0.25.
		var rewardsPercentageUnit = 1F/weeklyChallenge.weeklyChallengeDescription.rewards.Count;

		float progress = 0F;
		int lastTokens = 0;
		foreach (ChallengeRewardDescription challengeReward in weeklyChallenge.weeklyChallengeDescription.rewards) {
			if (displayTokens >= challengeReward.tokens) {
				progress += rewardsPercentageUnit;
			} else {
				// Example: with thresholds 10 and 20 and 15 display tokens, the first share is
				// full and the second adds 0.25 * 5 / 10 = 0.125, giving 0.375.
				progress += rewardsPercentageUnit * (displayTokens - lastTokens) / (challengeReward.tokens - lastTokens);
				break;
			}
			lastTokens = challengeReward.tokens;
		}

		progressBar.transform.localScale = new Vector3(1f, progress, 1f);

		UISprite sprite = progressBar.GetComponentInChildren<UISprite>();
		if (sprite != null)
			sprite.MarkAsChanged();
	}

	public void RefreshProgress() {
		RefreshProgressBar();

		if (weeklyChallenge.IsCompleted()) {
			tokensLeftLabel.text = LocalizationUtils.Get("ChallengeCompleted");
		} else {
			LocalizationUtils.SetReplacementText("tokens", weeklyChallenge.GetTokensToNextReward().ToString());
			tokensLeftLabel.text = LocalizationUtils.Get("TokensToNextReward");
		}
	}

	private IEnumerator AddTokens () {
		while (tokensToAdd > 0 && !weeklyChallenge.IsCompleted()) {
			yield return null;
			// The cap keeps a long frame from adding more than one token in a step.
			float addTokens = Time.deltaTime * addTokenSpeed;
			if (addTokens > 1) addTokens = 1;
			displayTokens += addTokens;

			var rewardIndex = weeklyChallenge.GetRewardIndex(weeklyChallenge.tokens);
			// The next reward is read before tokens are added, so it is the one about to be
			// reached; it counts as a mystery box only if its description is a
			// MysteryBoxDescription.
			var mysteryBoxDescription = weeklyChallenge.rewardItems[rewardIndex + 1].itemDescription as MysteryBoxDescription;

			// Commits only the whole tokens the display has gained, never more than are still
			// pending; a display of 12.4 with 11 committed commits 1.
			var addTokensInt = Mathf.Min((int)displayTokens - weeklyChallenge.tokens, tokensToAdd);
			tokensToAdd -= addTokensInt;
			weeklyChallenge.AddToken(addTokensInt);

			var newRewardIndex = weeklyChallenge.GetRewardIndex(weeklyChallenge.tokens);
			// A higher reward index means a threshold was crossed; the coroutine waits until the
			// reward popup deactivates before going on.
			if (newRewardIndex > rewardIndex) {
				if (rewardAudioClip != null) NGUITools.PlaySound(rewardAudioClip);

				if (mysteryBoxDescription != null) {
					challengeMysteryBoxOpen.ShowMysteryBox(mysteryBoxDescription, weeklyChallenge.rewardItems[newRewardIndex]);
					yield return StartCoroutine(WaitForMysteryBoxOpenToFinish());
				} else {
					challengeItemOpen.ShowRewardItem(weeklyChallenge.rewardItems[newRewardIndex]);
					yield return StartCoroutine(WaitForChallengeItemOpenToFinish());
				}

				challengeRewardEntries[newRewardIndex].SetClaimed();
                AnalyticsManager.LogEvent("ChallengeComplete" + newRewardIndex.ToString());
			}

			// Snapping to the committed count drops any leftover fraction once every token is in.
			if (tokensToAdd == 0)
				displayTokens = weeklyChallenge.tokens;

			RefreshProgress();
		}

		if (weeklyChallenge.IsCompleted()) {
			RefreshLabels();
		}

		// Reached when no tokens remain or the challenge completes, whichever comes first.
		okButton.SetActive(true);
	}

	private IEnumerator WaitForMysteryBoxOpenToFinish () {
		while (challengeMysteryBoxOpen.gameObject.activeSelf) {
			yield return null;
		}
	}

	private IEnumerator WaitForChallengeItemOpenToFinish () {
		while (challengeItemOpen.gameObject.activeSelf) {
			yield return null;
		}
	}
}
