/*
 * Language picker button for one language key. While that language is current, the button shows
 * the selected sprite and disables its collider so it cannot be clicked again. Its look is
 * refreshed at start, on every later enable and when a localize message arrives. A click switches
 * the current language and logs the change to analytics.
 */
using UnityEngine;
using Utils;

public class LanguageButton : MonoBehaviour
{
  public string langKey;
  public string selectedSprite = "button_language_selected";
  private string normalSprite;
  private UISprite uiSprite;
  private bool started;
  
  // * mono behaviour
  
  public void Start()
  {
    this.uiSprite = GetComponentInChildren<UISprite>();
    // Remembers the sprite present at start as the normal look, which is restored when the button
    // is deselected.
    this.normalSprite = this.uiSprite.spriteName;
    this.RefreshButton();
    this.started = true;
  }
  
  public void OnEnable()
  {
    // Skips the first enable, which comes before Start has found the sprite.
    if(this.started)
    {
      this.RefreshButton();
    }
  }
  
  // * public methods
  
  public void RefreshButton()
  {
    this.gameObject.SetActive(true);
    if(this.langKey == Localization.instance.currentLanguage)
    {
      this.SetButtonSelected(true);
    }
    else
    {
      SetButtonSelected(false);
    }
  }
  
  public void SetButtonSelected(bool selected)
  {
    this.collider.enabled = !selected;
    if(selected)
    {
      this.uiSprite.spriteName = selectedSprite;
    }
    else
    {
      this.uiSprite.spriteName = this.normalSprite;
    }
    this.uiSprite.MakePixelPerfect();
  }
  
  // * event handlers

  void OnLocalize(Localization loc)
  {
    this.RefreshButton();
  }
  
  public void OnClick()
  {
    LocalizationUtils.SetCurrentLanguage(langKey);
    
    AnalyticsManager.AddEventParam("LangCode", langKey);
    AnalyticsManager.LogEvent("LanguageChange");
  }
}
