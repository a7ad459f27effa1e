/*
 * Starts the game. Players who have seen the intro go to player selection; otherwise, including
 * when the IntroPlayed preference is missing, the start-game intro scene plays first.
 */
using UnityEngine;

public class StartGameButton : MenuElement 
{    
    public void OnClick()
    {
        if(Prefs.GetBool("IntroPlayed", false))
        {
            MainController.instance.SetRootScene("Scenes/PlayerSelectionScene");
        }
        else
        {
            MainController.instance.SetRootScene("Scenes/StartGameIntroScene");
        }
    }
}
