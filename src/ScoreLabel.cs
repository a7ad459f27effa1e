/*
 * Shows the game score as a floored integer. The label is set at start, updated through the score
 * event and unsubscribed on destroy.
 */
using UnityEngine;

public class ScoreLabel : MonoBehaviour
{  
    // * member variables
    
    private UILabel label;
  
    // * mono behaviour
  
    void Start()
    {
        this.label = GetComponent<UILabel>();
        this.SetScore(MainGame.instance.score);
        MainGame.instance.scoreUpdated += OnScoreUpdated;
    }
  
    // * event handlers
  
    private void OnScoreUpdated(float score)
    {
        this.SetScore(score);
    }

    // * private methods

    private void SetScore(float score)
    {
        // Floors rather than rounds, so 99.9 shows 99.
        this.label.text = Mathf.FloorToInt(score).ToString();
    }
  
    // * public methods
  
    public void OnDestroy()
    {
        MainGame.instance.scoreUpdated -= OnScoreUpdated;
    }
}
