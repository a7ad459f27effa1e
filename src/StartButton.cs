/*
 * On click, asks this object and its ancestors to stop background music, drops non-preloadable
 * queued ads, then sets the main game as the root scene from a coroutine.
 */
using System.Collections;
using UnityEngine;

public class StartButton : MonoBehaviour {

	public void OnClick(){
		SendMessageUpwards("StopBgMusic");
		InterstitialAdManager.RemoveNonPreloadableAdsInQueue();
		StartCoroutine(LoadScene());
	}

	private IEnumerator LoadScene(){
		MainController.instance.SetRootScene("Scenes/MainGame");
		yield return 0;
	}

}
