/*
 * One-time reward row: a click grants coinReward coins, stores a pref keyed by id and opens link.
 * When the app resumes, a thank-you alert appears and the row hides itself. The pref blocks a
 * second grant and hides the row on every later enable. displayCoinRewarded carries the click
 * across the pause, so the alert shows only after a grant.
 */
using UnityEngine;
using Utils;

public class CoinShopLinkRewradEntry : MonoBehaviour {
    public UILabel coinLabel;
    public string id = "superpenguinsfacebook";
    public string link = "http://www.fanpage.example/game";
    public int coinReward = 1000;

	private Grid grid;
	private bool displayCoinRewarded = false;
    
	private void Awake () {
        grid = GameObjectUtils.FindComponentInSelfAndParent<Grid>(gameObject);
	    coinLabel.text = coinReward.ToString();
	}
	
	private void OnEnable () {
		RefreshVisibility();
	}

	private void RefreshVisibility () {
        if (Prefs.GetBool(GetPrefKey(), false)) {
            gameObject.SetActive(false);
        }
	}

    private string GetPrefKey() {
        return "coinshop" + id;
    }

    private void OnClick() {
        if (!Prefs.GetBool(GetPrefKey(), false)) {
            // The pref is stored before the coins are added, so any later click finds it set and
            // grants nothing.
            Prefs.SetValue(GetPrefKey(), true);
            MainController.instance.localPlayer.coins += coinReward;

            displayCoinRewarded = true;

			Application.OpenURL(link);
			
		}
    }

	private void OnApplicationPause(bool pause) {
		if (!pause && displayCoinRewarded) {
			displayCoinRewarded = false;
			LocalizationUtils.SetReplacementText("coins", coinReward.ToString());
			MainController.instance.platform.showNativeAlert(
				LocalizationUtils.Get("ThankYou"),
				LocalizationUtils.Get("CoinsHaveBeenAdded"), 
				new string[] {LocalizationUtils.Get("OK")}
			);

			RefreshVisibility();
			grid.Reposition();
		}
	}
}
