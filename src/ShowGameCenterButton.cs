/*
 * Leaderboard button that removes itself at start when the social platform has no leaderboard UI.
 * Under GameCircle it uses the configured sprite. A click opens the leaderboard UI and logs a
 * screen view.
 */
using UnityEngine;

public class ShowGameCenterButton : MonoBehaviour
{
    public string gameCircleSpriteName;
  
    void Start()
    {
        if(!MainController.instance.socialPlatformManager.SupportLeaderboardUI())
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
        MainController.instance.socialPlatformManager.ShowLeaderboardUI();
        AnalyticsManager.LogScreen("GameCenter Screen");
    }
}
