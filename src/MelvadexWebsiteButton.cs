/*
 * On click, opens a URL taken from localization and logs an analytics screen view.
 */
using UnityEngine;

public class MelvadexWebsiteButton : MonoBehaviour
{
  public void OnClick()
  {
    Application.OpenURL(Localization.instance.Get("MelvadexUpsaleUrl"));
    AnalyticsManager.LogScreen("Melvadex Website");
  }
}
