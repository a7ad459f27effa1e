/*
 * TwitterAccessBase implementation over the TwitterAndroid plugin. Its constructor subscribes to
 * TwitterManager's login events and forwards them to TwitterAccess's static events, dropping the
 * screen name.
 */
using UnityEngine;

public class TwitterAccessAndroid : TwitterAccessBase {

	/// <summary>
	/// Set true after TwitterAndroid.init returns and never reset.
	/// </summary>
	bool isInitialized = false;

	public TwitterAccessAndroid() {
		TwitterManager.loginSucceededEvent += OnTwitterLogin;
		TwitterManager.loginFailedEvent += OnTwitterLoginFailed;
	}

	private void OnTwitterLogin(string screenName) {
		TwitterAccess.OnTwitterLogin ();
	}

	private void OnTwitterLoginFailed(string message) {
		TwitterAccess.OnTwitterLoginFailed (message);
	}

	public override bool IsSupported() {
		return true;
	}

	public override void Initialize (string consumerKey, string consumerSecret) {
		TwitterAndroid.init (consumerKey, consumerSecret);
		isInitialized = true;
	}

	public override bool IsInitialized() {
		return isInitialized;
	}

	public override bool IsLoggedIn() {
		return TwitterAndroid.isLoggedIn ();
	}

	public override void ShowOauthLoginDialog() {
		TwitterAndroid.showLoginDialog ();
	}

	public override bool IsTweetSheetSupported() {
		return false;
	}

	public override bool CanUserTweet() {
		return false;
	}

	public override void ShowTweetComposer(string status, string pathToImage, string url) {
	}

	public override void PostStatusUpdate(string status, string pathToImage, Texture2D imageTexture) {
		// Without a texture only the status text is posted. With one, the texture is PNG-encoded,
		// which Unity permits only for readable textures.
		if (imageTexture == null) {
			TwitterAndroid.postStatusUpdate (status);
		} else {
			TwitterAndroid.postStatusUpdate (status, imageTexture.EncodeToPNG());
		}
	}
}
