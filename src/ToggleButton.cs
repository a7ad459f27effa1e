/*
 * Base class for buttons that show an on/off state from IsOn. While the button is on, its collider
 * and image button are disabled and the pressed sprite stays shown; while it is off, clicks and
 * the normal sprite return.
 */
using UnityEngine;

public abstract class ToggleButton : MonoBehaviour {
		
	public void OnEnable () {
		RefreshButton();
	}
	
	public void RefreshButton() {
		UIImageButton imageButton = GetComponent<UIImageButton>();
			
		if (IsOn()) {
			collider.enabled = false;
			
			if (imageButton != null) {
				imageButton.enabled = false;
				imageButton.target.spriteName = imageButton.pressedSprite;
			}
			
		} else {
			collider.enabled = true;
			
			if (imageButton != null) {
				imageButton.enabled = true;
				imageButton.target.spriteName = imageButton.normalSprite;
			}
		}
	}
	
	public ToggleButton[] counterparts; 
	
	/// <summary>
	/// Disabled counterparts are skipped; they refresh themselves in OnEnable.
	/// </summary>
	public void RefreshAll () {
		RefreshButton();
		foreach (ToggleButton toggle in counterparts) {
			if (toggle.enabled) {
				toggle.RefreshButton();
			}
		}
	}
	
	public abstract bool IsOn();
}
