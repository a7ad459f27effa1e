/*
 * Pops up a text panel for a set number of real-time seconds with an elastic scale-in, then clears
 * the text and hides the panel.
 */
using System.Collections;
using UnityEngine;

public class BigTextPanel : MonoBehaviour 
{	
	public UILabel label;

	Vector3 defaultScale;
	
	void Awake()
	{
		// Captured before hiding, so each pop-in scales back up to the authored size.
		defaultScale = gameObject.transform.localScale;

		gameObject.SetActive(false);
	}

	public void ShowText(string text, float duration)
	{
		gameObject.SetActive(true);
		label.text = text;
		// Calling again while text is showing restarts the countdown, so the newest text gets its
		// full duration.
		StopAllCoroutines();
		StartCoroutine(CountDown(duration));
	}
	
	IEnumerator CountDown(float duration)
	{
		gameObject.transform.localScale = Vector3.zero;
		
		iTween.Stop(gameObject);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", defaultScale, "time", 2f, "ignoretimescale", true, "easetype", iTween.EaseType.easeOutElastic));
		
		// Real time and ignoretimescale keep the timing right even while the game's time scale is
		// lowered.
		float endTime = Time.realtimeSinceStartup + duration;
		
		while(Time.realtimeSinceStartup < endTime)
		{
			yield return null;
		}
		
		iTween.Stop(gameObject);
		label.text = string.Empty;
		gameObject.SetActive(false);
	}
}
