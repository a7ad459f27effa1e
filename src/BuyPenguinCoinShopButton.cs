/*
 * On click, moves from the current menu to the assigned coin shop menu.
 */
using UnityEngine;

public class BuyPenguinCoinShopButton : MenuElement {
    public MenuBase coinShopMenu;
  
    public void OnClick()
    {
        this.menuBase.ActivateNextMenu(this.coinShopMenu, true, false);
    }
}
