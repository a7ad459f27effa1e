/*
 * Runs Graph API posts that need publish_actions. FacebookPoster.Start calls OnLoggedIn when the
 * session already holds that permission. Otherwise it subscribes to FacebookAccess.loginEvent and
 * calls EnsurePublishPermissions, or fails at once when provideLogin is false. Subclasses supply
 * OnPost and pass the Graph response to Complete, which logs out on an OAuth error and retries the
 * login once before reporting. The feed poster also loads the user's first name first, because its
 * localized texts insert it.
 */
using System;
using System.Collections.Generic;
using Utils;
using DeJSON.Extensions;
using ExtensionMethods;

public class FacebookFeedPoster : FacebookPoster { 
	public string message;
	public string link;
	public string linkName;
	public string linkToImage;
	public string caption;
	public string description;
	public string actionName;
	public string actionLink;

	public FacebookFeedPoster(string message, string link, string linkName, string linkToImage, string caption, string description, string actionName, string actionLink, Action<string, object> completionHandler) : base(true, completionHandler) {
		this.message = message;
		this.link = link;
		this.linkName = linkName;
		this.linkToImage = linkToImage;
		this.caption = caption;
		this.description = description;
		this.actionName = actionName;
		this.actionLink = actionLink;
		this.completionHandler = completionHandler;
	}

	/// <summary>
	/// The feed text uses FacebookAccess.userFirstName, so basic info is fetched first when it is
	/// not cached.
	/// </summary>
	protected override void OnLoggedIn() {
		if (FacebookAccess.HasBasicInfo()) {
			OnPost();
		} else {
			FacebookAccess.GetBasicInfo(OnGetUserIdComplete);
		}
	}
	
	/// <summary>
	/// A failed profile request ends the post with that error instead of posting without a name.
	/// </summary>
	private void OnGetUserIdComplete(bool success, string error) {
		if (FacebookAccess.HasBasicInfo()) {
			OnPost();
		} else {
			Complete(error, null);
		}
	}

	/// <summary>
	/// Sets the name replacement before localizing each non-null field. actions is added only when
	/// both its name and its link are given, as a one-element JSON array.
	/// </summary>
	protected override void OnPost() {
		LocalizationUtils.SetReplacementText("name", FacebookAccess.userFirstName);
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		if (message != null) {
			parameters.Add("message", LocalizationUtils.Get(message));
		}
		if (link != null) {
			parameters.Add("link", LocalizationUtils.Get(link));
		}
		if (linkName != null) {
			parameters.Add("name", LocalizationUtils.Get(linkName));
		}
		if (linkToImage != null) {
			parameters.Add("picture", LocalizationUtils.Get(linkToImage));
		}
		if (caption != null) {
			parameters.Add("caption", LocalizationUtils.Get(caption));
		}
		if (description != null) {
			parameters.Add("description", LocalizationUtils.Get(description));
		}
		if (actionName != null && actionLink != null ) {
			parameters.Add("actions", "[{\"name\":\"" + LocalizationUtils.Get(actionName) + "\",\"link\":\"" + LocalizationUtils.Get(actionLink) + "\"}]");
		}
		
		Facebook.instance.post("me/feed", parameters, Complete);
	}

}

public class FacebookImagePoster : FacebookPoster {

	public byte[] image;
	public string message;

	public FacebookImagePoster(byte[] image, string message, Action<string, object> completionHandler) : base(true, completionHandler) {
		this.image = image;
		this.message = message;

	}

	protected override void OnPost() {
		Facebook.instance.postImage(image, message, Complete);
	}

}

public class FacebookOpenGraphPoster : FacebookPoster {

	public string action;
	public string objectType;
	public string objectId;
	
	public FacebookOpenGraphPoster(string action, string objectType, string objectId, Action<string, object> completionHandler, bool provideLogin) : base(provideLogin, completionHandler) {
		this.action = action;
		this.objectType = objectType;
		this.objectId = objectId;
		this.completionHandler = completionHandler;
	}
	
	/// <summary>
	/// Posts to me/{namespace}:{action} with one parameter whose key is objectType and whose value
	/// is objectId.
	/// </summary>
	protected override void OnPost() {
		Dictionary<string, object> parameters = new Dictionary<string, object>{
			{objectType, objectId}
		};
			
		Facebook.instance.post("me/" + MainController.instance.facebookAppNamespace + ":" + action, parameters, Complete);
	}
}

public abstract class FacebookPoster {
	public bool provideLogin;
	public Action<string, object> completionHandler;
	/// <summary>
	/// Extra login attempts Complete may make after an OAuth error. Because the count is
	/// post-decremented, the default of 1 allows exactly one retry.
	/// </summary>
	public int loginRetryCount = 1;

	public FacebookPoster(bool provideLogin, Action<string, object> completionHandler) {
		this.provideLogin = provideLogin;
		this.completionHandler = completionHandler;
	}

	private static string[] REQUIRED_PUBLISH_PERMISSIONS = new string[] { FacebookAccess.PUBLISH_ACTIONS_PERMISSION };

	public void Start() {
		if (FacebookAccess.HasSessionPermissions(REQUIRED_PUBLISH_PERMISSIONS)) {
			OnLoggedIn();
		} else {
			Login();
		}
	}

	private void Login() {
		if (provideLogin) {
			// Removing before adding keeps the handler subscribed once, even when Login runs again
			// on a retry.
			FacebookAccess.loginEvent -= OnLoginEvent;
			FacebookAccess.loginEvent += OnLoginEvent;
			FacebookAccess.EnsurePublishPermissions(REQUIRED_PUBLISH_PERMISSIONS);
		} else {
			Complete("not logged into facebook", null);
		}
	}
	
	private void OnLoginEvent(bool success, string error) {
		// Unsubscribes first so that later login events from other requests do not reach this
		// poster.
		FacebookAccess.loginEvent -= OnLoginEvent;
		if (success) {
			OnLoggedIn();
		} else {
			Complete(error, null);
		}
	}

	protected virtual void OnLoggedIn() {
		OnPost();
	}

	/// <summary>
	/// Trace with the default count: the first OAuth error reads 1, drops it to 0 and logs in
	/// again, and after that login succeeds OnLoggedIn posts again. A second OAuth error reads 0
	/// and reports the error.
	/// </summary>
	protected void Complete(string error, object obj) {
		if (FacebookAccess.IsOAuthException(error, obj)) {
			FacebookAccess.Logout();
			if (loginRetryCount-- > 0) {
				// retry login
				Login();
			} else if (completionHandler != null) {
				completionHandler(error, obj);
			}
		} else if (completionHandler != null) {
			completionHandler(error, obj);
		}
	}

	protected abstract void OnPost();
}
