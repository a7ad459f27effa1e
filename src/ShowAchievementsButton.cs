/*
 * On click, asks the social platform manager to show its achievements UI.
 */
using UnityEngine;

public class ShowAchievementsButton : MonoBehaviour
{
    public void OnClick()
    {
        MainController.instance.socialPlatformManager.ShowAchievementsUI();
    }
}
