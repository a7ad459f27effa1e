// Stands in for NGUI's controls and input (UICamera, UIInput, UICheckbox, UIImageButton, UIButtonSound).
using UnityEngine;

/// <summary>The UI's camera; input reaches widgets as messages.</summary>
public class UICamera : MonoBehaviour
{
	/// <summary>Sends the message to an active object as a touch on it would; no receiver is fine.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>A text field; text is what was typed, "" while the default text shows.</summary>
public class UIInput : MonoBehaviour
{
	public string text = "";
	public string defaultText = "";
}

/// <summary>A checkbox; a click flips it.</summary>
public class UICheckbox : MonoBehaviour
{
	public bool isChecked = true;

	void OnClick()
	{
		if (enabled)
			isChecked = !isChecked;
	}
}

/// <summary>A button whose target sprite takes the normal, hover or pressed sprite name.</summary>
public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
}

/// <summary>Plays its clip when clicked, while enabled.</summary>
public class UIButtonSound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;

	void OnClick()
	{
		if (enabled)
			NGUITools.PlaySound(audioClip, volume);
	}
}
