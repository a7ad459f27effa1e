/*
 * Menu that logs an analytics screen view each time it is enabled.
 */
using UnityEngine;

public class SettingsMenu : MenuBase
{
  void OnEnable()
  {
    AnalyticsManager.LogScreen("Settings Screen");
  }
}
