/*
 * On click, opens a fixed Facebook page URL and logs an analytics screen view.
 */
using UnityEngine;

public class MelvadexFacebookButton : MonoBehaviour
{
  public void OnClick()
  {
    Application.OpenURL("http://www.facebook.com/000000000000000");
    AnalyticsManager.LogScreen("Melvadex Facebook");
  }
}
