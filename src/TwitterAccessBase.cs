/*
 * Default Twitter back end whose methods report false or do nothing. TwitterAccessAndroid
 * overrides them, and TwitterAccess calls them through a base reference.
 */
using UnityEngine;

public class TwitterAccessBase {

	public TwitterAccessBase() { }

	public virtual bool IsSupported() { return false; }

	public virtual void Initialize(string consumerKey, string consumerSecret) {}

	public virtual bool IsInitialized() { return false; }

	public virtual bool IsLoggedIn() { return false; }

	public virtual void Login(string username, string password) {}

	public virtual void ShowOauthLoginDialog() {}

	public virtual bool IsTweetSheetSupported() { return false; }

	public virtual bool CanUserTweet() { return false; }

	public virtual void ShowTweetComposer(string status, string pathToImage, string url) {}

	public virtual void PostStatusUpdate(string status, string pathToImage, Texture2D imageTexture) {}
}
