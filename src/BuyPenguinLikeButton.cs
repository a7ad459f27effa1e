/*
 * Unlocks a penguin for liking a Facebook page. A click on an unowned penguin, when Facebook is
 * supported, opens the page in the browser. When the app resumes, it checks the like status,
 * logging in first if the session is not valid. A confirmed like stores a preference flag, grants
 * the penguin if it is still unowned and sends OnPenguinUnlocked up the hierarchy. Each branch
 * that ends the flow re-enables the collider.
 */
using UnityEngine;

public class BuyPenguinLikeButton : MonoBehaviour {
    private PenguinDescription penguinDescription;
    private bool openLikePage;
    /// <summary>
    /// Records that the browser was sent to the like page, so the next resume from pause runs
    /// exactly one like check.
    /// </summary>
    private bool likePageOpened;

    public void SetPenguinDescription(PenguinDescription penguinDescription)
    {
        this.penguinDescription = penguinDescription;
    }

    public void OnClick()
    {  
        if(!MainController.instance.localPlayer.OwnsItem(this.penguinDescription))
        {
            if(FacebookAccess.IsSupported())
            {
                AnalyticsManager.LogEvent("LikeUsPressed");
                this.openLikePage = true;
                this.OpenLikePage();
            }
        }
    }

    void CheckForLikeStatus()
    {
        if(!FacebookAccess.IsSessionValid())
        {
            // OnFacebookLoggedIn removes this handler on its first call, so each login attempt
            // leads to at most one retry of the check.
            FacebookAccess.loginEvent += OnFacebookLoggedIn;
            FacebookAccess.Login();
            return;
        }
        FacebookAccess.GetLikeStatus(Localization.instance.Get("MelvadexFacebookPageId"), this.OnGetLikeStatusCompleted);
    }
    
    void OnFacebookLoggedIn(bool success,  string error)
    {
        FacebookAccess.loginEvent -= OnFacebookLoggedIn;

        if(success)
        {
            this.CheckForLikeStatus();
        }
        else
        {
            this.collider.enabled = true;
        }
    }

    void OnGetLikeStatusCompleted(string error, bool liked)
    {
        if(liked)
        {
            Prefs.SetValue("FacebookLiked", true);
            if(!MainController.instance.localPlayer.OwnsItem(this.penguinDescription))
            {
                MainController.instance.localPlayer.AddItem(this.penguinDescription.CreateItem());
                SendMessageUpwards("OnPenguinUnlocked", this.penguinDescription, SendMessageOptions.DontRequireReceiver);

                AnalyticsManager.LogEvent("LikeUsSucceeded");
            }

            this.collider.enabled = true;
        }
        else if(this.openLikePage)
        {
            this.OpenLikePage();
        }
        else
        {
            this.collider.enabled = true;
        }
    }

    void OpenLikePage()
    {
        this.openLikePage = false;
        this.likePageOpened = true;
        Application.OpenURL("http://www.facebook.com/000000000000000");
    }
    
    void OnApplicationPause(bool pause)
    {
        if(!pause && this.likePageOpened)
        {
            this.likePageOpened = false;
            this.CheckForLikeStatus();
        }
    }
}
