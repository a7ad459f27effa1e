/*
 * Writes the stored all-time high score, floored to whole metres, into the label at start.
 */
using UnityEngine;

public class AllTimeHighscoreLabel : MonoBehaviour 
{		
	void Start () 
	{
		UILabel label = GetComponent<UILabel>();
		label.text = Mathf.FloorToInt(MainController.instance.localPlayer.highScore) + "m";
	}
}
