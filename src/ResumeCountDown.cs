/*
 * Runs a three-second countdown after a pause on real time, which is independent of the time
 * scale. Each new whole second updates the label and replays a shrink-in scale tween. When time
 * runs out, the game is unpaused and the object hides itself. Enabling the object starts the
 * countdown, disabling it stops the countdown, and Restart starts it over.
 */
using UnityEngine;
using System.Collections;

public class ResumeCountDown : MonoBehaviour
{  
    // * member variables

    private UILabel label;
  
    // * mono behaviour

    void Awake()
    {
        this.label = GetComponentInChildren<UILabel>();
        // The object starts hidden, and activating it later is what begins the countdown.
        this.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        this.gameObject.transform.localScale = Vector3.one;
        StartCoroutine(this.CountDown());
    }

    void OnDisable()
    {
        StopAllCoroutines();
        iTween.Stop(this.gameObject);
    }
  
    // * public methods
  
    private IEnumerator CountDown()
    {
        float endTime = Time.realtimeSinceStartup + 3.0f;
        int prevInt = -1;
      
        while(Time.realtimeSinceStartup < endTime)
        {
            // Takes the ceiling of the remaining time, so 2.4 seconds left shows 3 and the label
            // reads 3, 2, 1.
            int currentInt = Mathf.CeilToInt(endTime - Time.realtimeSinceStartup);
            if(currentInt != prevInt)
            {
                this.label.text = currentInt.ToString();
                iTween.Stop(this.gameObject);
                iTween.ScaleFrom(this.gameObject, iTween.Hash("scale", Vector3.one * 4.0f, "time", 1.0f, "ignoretimescale", true));
                prevInt = currentInt;
            }
          
            yield return null;
        }
      
        MainGame.instance.gamePaused = false;
        this.gameObject.SetActive(false);
    }
  
    public void Restart()
    {
        StopAllCoroutines();
        iTween.Stop(this.gameObject);
        this.gameObject.transform.localScale = Vector3.one;
        StartCoroutine(this.CountDown());
    }
}
