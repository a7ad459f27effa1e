/*
 * Tutorial overlay. StartTutorial shows the panel with its text and one icon and hides the listed
 * objects. FinishCurrent hides only the panel, while FinishAll hides the panel and reactivates the
 * listed objects. Icons are chosen by matching game object names.
 */
using UnityEngine;

public class TutorialPanel : MenuBase
{
    public UILabel tutorialTextLabel;
    public UISprite tutorialIconSprite;
    public GameObject[] toHide;
    public GameObject[] icons;
  
    public void StartTutorial(string text, string iconName)
    {
        this.gameObject.SetActive(true);
        foreach(GameObject go in this.toHide)
        {
            if(go.activeSelf)
                go.SetActive(false);
        }
        
        this.SetText(text);
        this.SetIcon(iconName);
    }
    
    public void FinishAll()
    {
        this.gameObject.SetActive(false);
        foreach(GameObject go in this.toHide)
        {
            if(!go.activeSelf)
                go.SetActive(true);
        }
    }
  
    public void FinishCurrent()
    {
        this.gameObject.SetActive(false);
    }
  
    public void SetText(string text)
    {
        this.tutorialTextLabel.text = text;
    }
  
    public void SetIcon(string iconName)
    {
        // Activates every icon whose name matches and deactivates the rest, so an unknown name
        // leaves no icon active.
        foreach(GameObject go in this.icons)
        {
            if(go.name == iconName)
                go.SetActive(true);
            else
                go.SetActive(false);
        }
    }
  
    public string GetCurrentIconName()
    {
        // Returns the name of the first active icon, or null when none is active.
        foreach(GameObject go in this.icons)
        {
            if(go.activeSelf)
                return go.name;
        }
        return null;
    }
}
