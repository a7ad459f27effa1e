/*
 * On click, returns to the player selection scene and then asks the platform to show a review
 * prompt, with localized title and body text and the app's store identifiers.
 */
using UnityEngine;

public class BackToPlayerSelectionButton : MonoBehaviour 
{
	public void OnClick()
	{
		MainController.instance.SetRootScene("Scenes/PlayerSelectionScene");

		MainController.instance.platform.AskForReview(2, 48, 48, Localization.instance.Get("AskForReviewTitle"), Localization.instance.Get("AskForReviewBody"), MainController.instance.iTuneAppId, "com.melvadex.penguin");

	}
}
