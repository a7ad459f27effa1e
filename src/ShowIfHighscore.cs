/*
 * Shows this object only when the run beat the previous high score, and then plays its attached
 * sound.
 */
using UnityEngine;

public class ShowIfHighscore : MonoBehaviour 
{
	void Start () 
	{
		bool show = MainGame.instance.score > MainGame.instance.prevHighScore;

		gameObject.SetActive(show);

		if (show && audio != null)
		{
			Utils.AudioUtils.PlaySound(audio, audio.clip);
		}
	}
}
