/*
 * Marks the game as paused, then opens the pause menu.
 */
using UnityEngine;

public class PauseButton : MenuElement 
{
	public MenuBase pauseMenu;
	
	public void OnClick()
	{
		MainGame.instance.gamePaused = true;
		menuBase.ActivateNextMenu(pauseMenu);
	}
}
