using UnityEngine;

public class FeedPostMenu : MenuBase {

	public UISprite pengiunIconSprite;
	public UICheckbox shareCheckbox;

	public PenguinDescription penguinDescription;

	private bool posted = false;

	private void OnEnable(){
		AnalyticsManager.LogScreen("Penguin Unlocked Popup");
	}

	public void SetPenguin(PenguinDescription penguinDescription){
		this.penguinDescription = penguinDescription;
		pengiunIconSprite.spriteName = penguinDescription.iconName;
	}

	public void TryPostFeed(){
		if(shareCheckbox.isChecked){
			string penguinId = penguinDescription.id.ToString();
			FacebookAccess.PublishOpenGraphStory("unlock","penguin", "http://www.melvadex.com/superpenguins/fb/og/og.php?object=item" + penguinId, OnPublishComplete,true);
			AnalyticsManager.LogEvent("PenguinUnlockFeedShared");
		}

		Deactivate();
	}

	private void OnPublishComplete(string error, object obj){
		#if SUPERPENGUIN_LOGGING_ON
		DebugOverlay.Log("FeedPostMenu: OnPublishComplete " + ((error == null || error == "") ? "Success" : error) + ((obj != null) ? (", message post: " + obj.ToString()) : ".") );
		#endif
		OnComplete(error, obj);
	}

	public void OnComplete(string error, object obj){
		if(string.IsNullOrEmpty(error)){
			AnalyticsManager.LogEvent("PenguinUnlockFeedSharedSuccess");
		} else {
			AnalyticsManager.AddEventParam("Error", error);
			AnalyticsManager.LogEvent("PenguinUnlockFeedSharedFailed");
		}
	}

}
