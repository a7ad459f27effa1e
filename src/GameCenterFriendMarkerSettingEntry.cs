/*
 * Hides this entry at start unless the active social platform manager is the Game Center one.
 */
using UnityEngine;

public class GameCenterFriendMarkerSettingEntry : MonoBehaviour {
  
  void Start()
  {
    if(!(MainController.instance.socialPlatformManager is Social.GameCenterSocialPlatformManager))
    {
      this.gameObject.SetActive(false);
    }
  }
}
