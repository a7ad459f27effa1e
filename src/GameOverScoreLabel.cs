/*
 * Writes the finished run's score, floored to whole metres, into the label at start.
 */
using UnityEngine;

public class GameOverScoreLabel : MonoBehaviour 
{	
	void Start () 
	{
		UILabel label = GetComponent<UILabel>();
		label.text = "" + Mathf.FloorToInt(MainGame.instance.score) + "m";
	}
}
