/*
 * Keeps a list of menus and manages which are active, their Z stacking, and a shared background
 * fade panel. On activation, a menu with fadeBackground moves in front of all other active menus,
 * and the fade panel sits half a unit behind it. Deactivating such a menu moves the panel behind
 * the frontmost remaining fading menu, or hides the panel. The loading overlay reuses the same
 * panel, placed in front of every menu.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class UIController : MonoBehaviour {
    public MenuBase defaultMenu;
    public UIPanel    bgFadePanel;

    public List<MenuBase> menus;

    private void Awake() {
        if (bgFadePanel != null)
            bgFadePanel.gameObject.SetActive(false);

        // The true flag includes inactive menus; only the default menu and menus flagged
        // showAtStart start active.
        menus = new List<MenuBase>();
        menus.AddRange(gameObject.GetComponentsInChildren<MenuBase>(true));
        
        foreach (MenuBase menu in menus) {
            if (menu == defaultMenu || menu.showAtStart)
                menu.gameObject.SetActive(true);
            else
                menu.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Matches the GameObject name; with duplicate names the first in list order wins, and an
    /// unknown name returns null.
    /// </summary>
    public MenuBase GetMenu(string name) {
        foreach (MenuBase menu in menus) {
            if (menu.name == name) {
                return menu;
            }
        }

        return null;
    }

    public void ActivateMenu(string name, MenuBase prevMenu) {
        ActivateMenu(GetMenu(name), prevMenu);
    }

    public void ActivateMenu(string name) {
        ActivateMenu(GetMenu(name));
    }

    public void ActivateMenu(MenuBase menuBase, MenuBase prevMenu) {
        ActivateMenu(menuBase);
        menuBase.prevMenu = prevMenu;
    }

    /// <summary>
    /// Passing false for useFadeInEffect skips both the scale effect and the camera fade; the
    /// background fade still applies.
    /// </summary>
    public void ActivateMenu(MenuBase menuBase, bool useFadeInEffect = true) {
        menuBase.gameObject.SetActive(true);

        if (menuBase.fadeBackground) 
            FadeMenuBackground(menuBase);

        if (useFadeInEffect) {
            if (menuBase.fadeInEffect) {
                // Any running tween on the menu is stopped first so two scale tweens don't
                // overlap.
                iTween.Stop(menuBase.gameObject);
                iTween.ScaleFrom(menuBase.gameObject, 
                    iTween.Hash("scale", new Vector3(0.1f, 0.1f, 0.1f), "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
                
            } else {
                // Menus without the scale effect get a short camera fade instead.
                Utils.CameraUtils.FadeCamera(0.2f);
            }
        }
    }
   
    public void DeactivateMenu(MenuBase menuBase) {
        menuBase.gameObject.SetActive(false);

        // The fade panel moves behind the frontmost remaining fading menu, or hides if none is
        // left.
        if (menuBase.fadeBackground)
            ResetBgFadePanel();
    }

    public GameObject CreateUI(string name) {
        GameObject ui = GameObjectDatabase.instance.InstantiateGameObject(name);
        ui.transform.parent = transform;
        return ui;
    }

    public MenuBase CreateMenu(string name, MenuBase prevMenu) {
        GameObject menuBaseObject = CreateUI(name);
        MenuBase menuBase = menuBaseObject.GetComponent<MenuBase>();
        // Created menus join the list, so lookups, stacking and the fade panel take them into
        // account.
        menus.Add(menuBase);
        menuBase.prevMenu = prevMenu;
        return menuBase;
    }

    public MenuBase GetActiveMenu() {
        // Returns the first active menu in list order, which is not necessarily the frontmost.
        foreach (MenuBase menu in menus) {
            if (menu.gameObject.activeSelf) {
                return menu;
            }
        }

        return null;
    }

    /// <summary>
    /// Starts from 0, so only menus below 0 on Z (in front) are considered, but the excluded one;
    /// with none it returns 0.
    /// </summary>
    private float GetTopMenuZ(MenuBase excludedMenu = null) {
        float z = 0;
        foreach (MenuBase menuBase in menus) {
            if (menuBase.gameObject.activeSelf && menuBase != excludedMenu) {
                float menuZ = menuBase.transform.position.z;
                if (menuZ < z)
                    z = menuZ;
            }
        }

        return z;
    }

    /// <summary>
    /// Of the active menus whose fadeBackground matches, returns the one with the lowest Z below 0,
    /// that is the one in front, or null.
    /// </summary>
    private MenuBase GetTopMenu(bool fadeBackground) {
        float z = 0;
        MenuBase topMenu = null;

        foreach (MenuBase menuBase in menus) {
            if (menuBase.gameObject.activeSelf) {
                float menuZ = menuBase.transform.position.z;
                if (menuZ < z && menuBase.fadeBackground == fadeBackground) {
                    z = menuZ;
                    topMenu = menuBase;
                }
            }
        }

        return topMenu;
    }

    public void FadeMenuBackground(MenuBase menuBase) {
        // Update menu position on Z (Z is used to sort history)
        Vector3 pos = menuBase.transform.position;
        // Example: with active menus at Z 0 and -1, the new menu goes to -2.
        pos.z = GetTopMenuZ(menuBase) - 1;
        menuBase.transform.position = pos;

        // Place the background fade behind menu
        ShowBgFadePanelBehindMenu(menuBase);
    }

    private void ShowBgFadePanelBehindMenu(MenuBase menuBase) {
        // Half a unit toward the back: a menu at -2 puts the panel at -1.5, between it and a menu
        // at -1.
        ShowBgFadePanelAtZ(menuBase.transform.position.z + 0.5f);
    }

    private void ShowBgFadePanelAtZ(float z) {
        if (!bgFadePanel.gameObject.activeSelf)
            bgFadePanel.gameObject.SetActive(true);

        Vector3 bgPos = bgFadePanel.transform.position;
        bgPos.z = z;
        bgFadePanel.transform.position = bgPos;
    }

    private void ShowBgFadePanelAtTop() {
        // With menus at -1 and -2 this returns -2, so the panel lands at -2.5, in front of both.
        float topMenuZ = GetTopMenuZ();
        // Half a unit in front of the frontmost menu Z.
        ShowBgFadePanelAtZ(topMenuZ - 0.5f);
    }

    private void HideBgFadePanel() {
        bgFadePanel.gameObject.SetActive(false);
    }

    private void ResetBgFadePanel() {
        // Used after a fading menu closes or loading ends, so the panel follows whichever fading
        // menu is in front.
        MenuBase topMenu = GetTopMenu(true);
        if (topMenu != null) {
            ShowBgFadePanelBehindMenu(topMenu);
        } else {
            // Hide the background fade panel
            HideBgFadePanel();
        }
    }

    private bool _isLoading;
    public bool isLoading { get { return _isLoading; } }

    public void ShowLoadingOverlay() {
        _isLoading = true;

        // Example: with a native loader that blocks the screen, only the native animation shows
        // and the panel stays put.
        if (!MainController.instance.platform.SupportNativeLoadingAnimation() || !MainController.instance.platform.IsNativeLoadingAnimationBlocking()) {
            // Only show the overlay if native loader doesn't exist or doesnt't block the screen
            ShowBgFadePanelAtTop();
        }

        if (MainController.instance.platform.SupportNativeLoadingAnimation())
            MainController.instance.platform.ShowNativeLoadingAnimation(null);
    }

    public void HideLoadingOverlay() {
        _isLoading = false;

        if (!MainController.instance.platform.SupportNativeLoadingAnimation() || !MainController.instance.platform.IsNativeLoadingAnimationBlocking())
            ResetBgFadePanel();

        if (MainController.instance.platform.SupportNativeLoadingAnimation())
            MainController.instance.platform.HideNativeLoadingAnimation();
    }

    public void DisableUIInteraction() {
        // Disabling the UICamera stops it from sending input events to the UI.
        UICamera uiCamera = GetUICamera();
        if (uiCamera != null)
            uiCamera.enabled = false;
    }

    public void EnableUIInteraction() {
        UICamera uiCamera = GetUICamera();
        if (uiCamera != null)
            uiCamera.enabled = true;
    }

    private UICamera GetUICamera() {
        return GetComponentInChildren<UICamera>();
    }
}
