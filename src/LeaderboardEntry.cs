/*
 * Shows one user's name, distance high score and portrait. The entry reads gameUser only in Start,
 * so it must be assigned before Start runs.
 */
using UnityEngine;

public class LeaderboardEntry : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel scoreLabel;
    public PlayerPortrait playerPortrait;
  
    public Social.GameUser gameUser;
  
    void Start()
    {
        this.Refresh();
    }
  
    void Refresh()
    {
        if(this.gameUser != null)
        {
            this.nameLabel.text = this.gameUser.name;
            // The score is floored before the distance unit is appended, so 152.8 shows as 152
            // followed by the unit.
            this.scoreLabel.text = Mathf.FloorToInt(this.gameUser.GetHighScore(MainController.instance.distanceRunLeaderboardDescription)) + Utils.LocalizationUtils.Get("Distance Unit");
            this.playerPortrait.SetGameUser(this.gameUser);
        }
    }
}
