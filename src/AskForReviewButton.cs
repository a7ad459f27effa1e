/*
 * On click, opens the platform's review page for this app, then records an analytics screen view.
 */
using UnityEngine;

public class AskForReviewButton : MonoBehaviour
{
  public void OnClick()
  {
    MainController.instance.platform.OpenAskForReviewPage(MainController.instance.iTuneAppId, "com.example.penguin");
    
    AnalyticsManager.LogScreen("Melvadex RateApp");
  }
}
