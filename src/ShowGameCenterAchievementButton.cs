/*
 * Achievements button that removes itself at start when the social platform has no achievements
 * UI. Under GameCircle it switches to the GameCircle sprite. A click opens the platform's
 * achievements UI and logs a screen view.
 */
using UnityEngine;

public class ShowGameCenterAchievementButton : MonoBehaviour
{
    public string gameCircleSpriteName = "gamecircle_button";
  
    void Start()
    {
        if(!MainController.instance.socialPlatformManager.SupportAchievementsUI())
        {
            Destroy(this.gameObject);
        }
        else if(MainController.instance.socialPlatformManager is Social.GameCircleSocialPlatformManager)
        {
            UISprite sprite = GetComponentInChildren<UISprite>();
            sprite.spriteName = this.gameCircleSpriteName;
        }
    }
    
    public void OnClick()
    {
        MainController.instance.socialPlatformManager.ShowAchievementsUI();
        AnalyticsManager.LogScreen("GameCenter Achievement Screen");
    }
}
