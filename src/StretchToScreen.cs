/*
 * Scales the object to cover the screen, measured in UI units.
 */
using UnityEngine;

public class StretchToScreen : MonoBehaviour {
	
	// Use this for initialization
	public void Start () {
		var uiScale = Vector2.one;
		
		UIRoot uiRoot = NGUITools.FindInParents<UIRoot>(gameObject);
		if (uiRoot) {
			uiScale.y = uiRoot.manualHeight;
			// Keeps the screen's aspect at the root's fixed height: 1920x1080 with manualHeight
			// 720 gives 1280.
			uiScale.x = (float)(Screen.width * uiRoot.manualHeight) / Screen.height;
			
		} else {
			uiScale.x = Screen.width;
			uiScale.y = Screen.height;
		}
		transform.localScale = uiScale;
	}
}
