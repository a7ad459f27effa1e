/*
 * Fades the menu camera in, hides the normal buttons and handles interstitial ads once per
 * process: the first Start preloads an ad after more than one recorded launch, otherwise records
 * now as the last display time, and later visits show any ready ad. Returning from the background
 * asks MainController for the daily reward.
 */
using UnityEngine;
using Utils;

public class MainMenuScene : MonoBehaviour {

    public static bool adShown;
    public GameObject normalButtonGroup;
    public GameObject gameCenterButtonGroup;

    private void Start() {
        CameraUtils.FadeCamera(0.2f);
        this.normalButtonGroup.SetActive(false);

        if (!adShown) {
            adShown = true;
            if (Prefs.GetInt("GameLaunchCount", 0) > 1) {
                InterstitialAdManager.PreloadInterstitialAd(10001, false);
            }
            else {
                InterstitialAdManager.SetLastDisplayTime(System.DateTime.Now);
            }
        }
        else {
            if (InterstitialAdManager.IsReadyToShow()) {
                InterstitialAdManager.Show();
            }
        }
    }

    private void OnApplicationPause(bool pause) {
        if (!pause && MainController.instance != null) {
            MainController.instance.TryShowingDailyReward();
        }
    }
}
