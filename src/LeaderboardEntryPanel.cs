/*
 * Fills a scrolling grid with the local player and Facebook friends, ranked by distance high
 * score. When the leaderboard is ready, Refresh builds the entries at once. Otherwise it
 * subscribes to the leaderboard loaded event and shows either a connect-to-Facebook menu or a
 * loading animation, depending on publish permission. The login and leaderboard handlers
 * unsubscribe themselves. Disabling the panel removes both handlers and destroys every entry, so
 * each enable rebuilds the list from scratch.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;
using Social;

public class LeaderboardEntryPanel : MonoBehaviour
{
    public GameObject leaderboardEntryPrefab;
    public GameObject leaderboardPlayerEntryPrefab;
    public MenuBase connectToFacebookMenu;
    public GameObject loadingAnimation;

    private SocialPlatformManager socialPlatformManager;
    private UIGrid leaderboardEntryGrid;
    private UIDraggablePanel leaderboardDraggablePanel;
    private bool started = false;
  
    void Start()
    {
        this.leaderboardEntryGrid = GetComponentInChildren<UIGrid>();
        this.leaderboardDraggablePanel = GetComponent<UIDraggablePanel>();
        // Uses the Facebook social manager in particular, not the general socialPlatformManager.
        this.socialPlatformManager = MainController.instance.facebookSocialPlatformManager;
        Refresh();
        // Start does the first Refresh, and started stops OnEnable from refreshing before Start
        // has set up the fields.
        started = true;
    }
  
    void OnEnable()
    {
        if(this.started)
        {
            Refresh();
        }
      
        AnalyticsManager.LogScreen("Leaderboard Screen");
    }
  
    void OnDisable()
    {
        FacebookAccess.loginEvent-= OnLoginEvent;
        if(socialPlatformManager != null)
        {
            this.socialPlatformManager.leaderboardLoaded -= OnLeaderboardLoaded;
        }
      
        // The search includes inactive entries, so no stale rows survive to the next enable.
        LeaderboardEntry[] entries = GetComponentsInChildren<LeaderboardEntry>(true);
        foreach(LeaderboardEntry e in entries)
        {
            Destroy(e.gameObject);
        }
    }
  
    public void Refresh()
    {
        if(this.socialPlatformManager.IsLeaderboardReady(MainController.instance.distanceRunLeaderboardDescription))
        {
            this.RefreshLeaderboardEntries();
        }
        else
        {
            this.socialPlatformManager.leaderboardLoaded += OnLeaderboardLoaded;
            if(!FacebookAccess.HasSessionPermission("publish_actions"))
            {
                this.ShowConnectToFacebookMenu();
            }
            else
            {
                this.ShowLoading();
            }
        }
    }
  
    void ShowConnectToFacebookMenu()
    {
        // Removing before adding keeps a single subscription even when this runs more than once.
        FacebookAccess.loginEvent -= OnLoginEvent;
        FacebookAccess.loginEvent += OnLoginEvent;
        this.loadingAnimation.SetActive(false);
        this.connectToFacebookMenu.Activate();
    }
  
    void ShowLoading()
    {
        this.loadingAnimation.SetActive(true);
        this.connectToFacebookMenu.Deactivate();
    }
  
    // * event handlers
  
    void OnLoginEvent(bool success, string message)
    {
        FacebookAccess.loginEvent -= OnLoginEvent;
        // Only a failed login brings the connect menu back, and only when it is not already
        // active. A successful login changes nothing here and leaves the rest to the leaderboard
        // event.
        if(!success && !this.connectToFacebookMenu.gameObject.activeSelf)
        {
            this.ShowConnectToFacebookMenu();
        }
    }
  
    void OnLeaderboardLoaded(SocialPlatformManager spm, LeaderboardDescription leaderboard, bool success)
    {
        // Ignores events for other leaderboards, and the subscription stays in place for the right
        // one.
        if(leaderboard == MainController.instance.distanceRunLeaderboardDescription)
        {
            this.socialPlatformManager.leaderboardLoaded -= this.OnLeaderboardLoaded;
            if(success)
            {
                this.RefreshLeaderboardEntries();
            }
            else
            {
                this.ShowConnectToFacebookMenu();
            }
        }
    }
  
    void RefreshLeaderboardEntries()
    {
        this.loadingAnimation.SetActive(false);
        this.connectToFacebookMenu.Deactivate();
        
        int index = 0;
        List<GameUser> gameUsers = new List<GameUser>();
        gameUsers.Add(this.socialPlatformManager.localGameUser);
        gameUsers.AddRange(this.socialPlatformManager.localGameUser.friends);
        // Sorts from high to low score before any entry is created, so entry index follows rank.
        gameUsers.Sort((x,y) => { return ArrayUtils.ComparerHighToLow(x.GetHighScore(MainController.instance.distanceRunLeaderboardDescription), y.GetHighScore(MainController.instance.distanceRunLeaderboardDescription)); });
        foreach(GameUser playerInfo in gameUsers)
        {
            GameObject prefab;
            if(playerInfo == this.socialPlatformManager.localGameUser)
            {
                prefab = this.leaderboardPlayerEntryPrefab;
            }
            else
            {
                prefab = this.leaderboardEntryPrefab;
            }
                
            GameObject entryGameObject = GameObjectUtils.InstantiateGameObject(prefab, this.leaderboardEntryGrid.transform);
            // Names each entry object by its rank index, starting at 0 for the top score.
            entryGameObject.name = (index++).ToString();
            LeaderboardEntry entry = entryGameObject.GetComponent<LeaderboardEntry>();
            entry.gameUser = playerInfo;
        }
      
        // Runs after all entries are added, so the grid lays them out and the scroll view returns
        // to its start.
        this.ResetPosition();
    }
  
    public void ResetPosition()
    {
      this.leaderboardEntryGrid.Reposition();
      this.leaderboardDraggablePanel.ResetPosition();
    }
}
