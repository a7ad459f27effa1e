/*
 * Logs the intro screen view, then switches to the main menu once the intro animation stops.
 */
using UnityEngine;


public class IntroScene : MonoBehaviour {
	public Animation introAnimation;

	void OnEnable (){
		AnalyticsManager.LogScreen("Intro Screen");
	}
	
	public void Update(){
		if( !introAnimation.isPlaying ){
			MainController.instance.SetRootScene( "Scenes/MainMenuScene" );
		}
	}
}
