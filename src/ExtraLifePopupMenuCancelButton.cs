/*
 * Closes the extra-life popup without buying and reports the popup as finished.
 */
using UnityEngine;

public class ExtraLifePopupMenuCancelButton : MenuElement 
{
	void OnClick()
	{
		menuBase.Deactivate();
		MainGame.instance.OnExtraLifePopupCompleted();
	}	
}
