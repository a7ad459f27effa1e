/*
 * Plays the banner once, on the first frame the score beats an earlier high score, then stops
 * checking.
 */
using UnityEngine;

public class HighscoreBanner : MonoBehaviour
{	
	void Update () 
	{
		float prevHighScore = MainGame.instance.prevHighScore;
		// With no earlier high score above zero, nothing is shown.
		if (prevHighScore > 0)
		{
			float score = MainGame.instance.score;
			if (score > prevHighScore)
			{
				ShowBanner();
				enabled = false;
			}
		}
	}
	
	public void ShowBanner()
	{
		animation.Play();
	}
}
