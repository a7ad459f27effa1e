/*
 * On click, requests Facebook publish permission, closes its menu and shows the optional loading
 * animation.
 */
using UnityEngine;

public class ConnectToFacebookButton : MenuElement
{
    public GameObject loadingAnimation;
  
    void OnClick()
    { 
        FacebookAccess.EnsurePublishPermissions(new string[] { "publish_actions" } );
        this.menuBase.Deactivate();
        if(this.loadingAnimation != null)
        {
            this.loadingAnimation.SetActive(true);
        }
    }
}
