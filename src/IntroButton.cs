/*
 * On click, replaces the root scene with the intro scene.
 */
using UnityEngine;

public class IntroButton : MonoBehaviour 
{
    public void OnClick()
    {
        MainController.instance.SetRootScene("Scenes/IntroScene");
    }
}
