/*
 * On click, moves to the settings menu if one is assigned.
 */
using UnityEngine;

public class SettingsButton : MenuElement
{
    public MenuBase settingsMenu;
  
    public void OnClick()
    {
        if(this.settingsMenu != null)
            this.menuBase.ActivateNextMenu(this.settingsMenu, true, false);
    }
}
