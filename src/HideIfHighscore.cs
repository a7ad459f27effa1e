using UnityEngine;

public class HideIfHighscore : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// The object stays visible only when this run scored below the stored high score.
		gameObject.SetActive(MainGame.instance.score < MainController.instance.localPlayer.highScore);
	}
}
