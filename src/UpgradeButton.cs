/*
 * On click, opens upgradeMenu as the next menu when one is assigned.
 */
using UnityEngine;

public class UpgradeButton : MenuElement {

	public MenuBase upgradeMenu;
	
	public void OnClick(){
		if(upgradeMenu != null){
			menuBase.ActivateNextMenu(upgradeMenu, true);
		}
	}
}
