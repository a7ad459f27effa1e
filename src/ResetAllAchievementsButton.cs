/*
 * Destroys its own object as soon as it awakes. OnClick resets all achievements through the
 * achievement manager.
 */
using UnityEngine;

public class ResetAllAchievementsButton : MonoBehaviour
{
  
  void Awake()
  {
    Destroy(this.gameObject);
  }
  
  public void OnClick()
  {
    MainController.instance.achievementManager.ResetAllAchievements();
  }
}
