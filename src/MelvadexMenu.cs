/*
 * Menu that logs an analytics screen view each time it is enabled.
 */
using UnityEngine;

public class MelvadexMenu : MenuBase
{
  void OnEnable()
  {
    AnalyticsManager.LogScreen("Melvadex Screen");
  }
}
