/*
 * Wraps the Android Facebook plugin in static methods. Initialize subscribes to the plugin's
 * session, login, reauthorization and composer events, then a coroutine checks any saved session
 * against the Graph API's permission list. A login request sets loggingIn, and the plugin
 * callbacks clear it and raise loginEvent. Publish permissions are gained by a read login followed
 * by a reauthorization, tracked in requestingPublishPermissions and reauthorizingPermissions.
 * GetBasicInfo caches profile fields in static strings and Logout clears them, and a Graph
 * response that IsOAuthException flags logs the user out.
 */
using System;
using UnityEngine;
using MiniJSON;
using DeJSON.Extensions;
using ExtensionMethods;
using Utils;
using System.Collections;
using System.Collections.Generic;
using Game;
using Layout;
using Layout.Elements;

public class FacebookAccess {

	/// <summary>
	/// Requested by Login, and merged into every LoginWithReadPermissions request.
	/// </summary>
	public static readonly string[] MIN_READ_PERMISSIONS = new string[] { "email", "user_friends" };

	public const string API_VERSION = "v2.0";
	public const string PUBLISH_ACTIONS_PERMISSION = "publish_actions";

	/// <summary>
	/// Raised with (true, null) when a login or reauthorization ends with the wanted permissions,
	/// or with (false, message) when it fails. FacebookPoster instances subscribe to it while they
	/// wait.
	/// </summary>
	public static event Action<bool, string> loginEvent;
	public static event Action<bool> facebookComposerCompletedEvent;

	/// <summary>
	/// Publish permissions queued while a read login runs. OnLoginSucceeded hands them to
	/// ReauthorizeWithPublishPermissions, and both login callbacks clear them.
	/// </summary>
	private static string[] requestingPublishPermissions;

	/// <summary>
	/// Profile fields filled by GetBasicInfo and cleared by Logout. A non-null userId is what marks
	/// the cache as filled.
	/// </summary>
	public static string userId;
	public static string userFirstName;
	public static string userLastName;
	public static string userGender;
	public static string userAgeRange;
	public static string userPictureUrl;

	#region 

	/// <summary>
	/// Handles the plugin's session-opened event. When publish permissions are queued, loginEvent
	/// waits for the reauthorization callbacks; otherwise it fires here. GetBasicInfo starts
	/// without a handler, so its result only fills the cached fields.
	/// </summary>
	private static void OnLoginSucceeded() {
		if (loggingIn) {
			loggingIn = false;
			FacebookAccess.GetBasicInfo();
			if (requestingPublishPermissions != null) {
				ReauthorizeWithPublishPermissions(requestingPublishPermissions);
				// Cleared after the call so that the next successful login does not request the
				// same reauthorization again.
				requestingPublishPermissions = null;
			} else {
				if (loginEvent != null) {
					loginEvent(true, null);
				}
			}
		}
	}

	/// <summary>
	/// Drops any queued publish request so it is not carried into a later login.
	/// </summary>
	private static void OnLoginFailed(Prime31.P31Error error) {
		if (loggingIn) {
			loggingIn = false;
			requestingPublishPermissions = null;
			if (loginEvent != null) {
				loginEvent(false, error.message);
			}
		}
	}

	/// <summary>
	/// Permissions of the reauthorization in progress. Only a non-null value lets the two
	/// reauthorization callbacks act, and each callback clears it.
	/// </summary>
	private static string[] reauthorizingPermissions;

	/// <summary>
	/// Checks a reported success against the permissions the session actually holds. If any
	/// requested permission is missing, the case goes to the failure handler with a fresh P31Error,
	/// so loginEvent receives false.
	/// </summary>
	private static void OnReauthorizationSucceededEvent() {
		if (reauthorizingPermissions != null) {
			if (HasSessionPermissions(reauthorizingPermissions)) {
				reauthorizingPermissions = null;

				if (loginEvent != null) {
					loginEvent(true, null);
				}
			} else {
				// workaround is to check if all permissions are granted at this point in the callback
				OnReauthorizationFailedEvent( new Prime31.P31Error() );
			}
		}
	}

	private static void OnReauthorizationFailedEvent(Prime31.P31Error error) {
		if (reauthorizingPermissions != null) {
			reauthorizingPermissions = null;
			if (loginEvent != null) {
				loginEvent(false, error.message);
			}
		}
	}

	private static void OnFacebookComposerCompletedEvent(bool success) {
		if (facebookComposerCompletedEvent != null) {
			facebookComposerCompletedEvent(success);
		}
	}

	public static bool IsSupported() {
        return true;
	}

	#endregion


    private static void OnDialogCompletedWithUrlEvent(string url) { }

    private static void OnDialogFailedEvent(Prime31.P31Error error) { }


	public static void Initialize(string applicationId) {
		// Every call adds these handlers again, so a second Initialize would make each plugin
		// event reach the handlers twice.
		FacebookManager.sessionOpenedEvent += OnLoginSucceeded;
		FacebookManager.loginFailedEvent += OnLoginFailed;
		FacebookManager.reauthorizationFailedEvent += OnReauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent += OnReauthorizationSucceededEvent;
		FacebookManager.facebookComposerCompletedEvent += OnFacebookComposerCompletedEvent;
        FacebookManager.dialogCompletedWithUrlEvent += OnDialogCompletedWithUrlEvent;
        FacebookManager.dialogFailedEvent += OnDialogFailedEvent;
		FacebookAndroid.setAppVersion(API_VERSION);
		FacebookAndroid.init( true );

		// wait until everything else is done initializing before checking for a valid session
		MainController.instance.StartCoroutine(WaitToCheckAndResetSession());
	}

	public static IEnumerator WaitToCheckAndResetSession () {
		// WaitForSeconds counts scaled game time, so the check runs 0.1 seconds of game time
		// later.
		yield return new WaitForSeconds (0.1f);
		CheckAndResetSession ();
	}

	/// <summary>
	/// Does nothing without a valid session. Otherwise it fetches me/permissions and logs out on an
	/// OAuth error, or when any locally held permission is absent from the response. A null
	/// response with no OAuth error leaves the session as it is.
	/// </summary>
	public static void CheckAndResetSession () {
		if (FacebookAccess.IsSessionValid()) {
			Facebook.instance.graphRequest("me/permissions", delegate( string error, object obj ) {
				
				if (IsOAuthException(error, obj)) {
					FacebookAccess.Logout();
				} else if (obj != null) {
					// A response in an unrecognised shape parses to an empty list, so any locally
					// held permission counts as missing and causes a logout.
					List<string> remotePermissions = ParsePermissionsJsonObject(obj);
					List<object> currentPermissions = FacebookAccess.GetSessionPermissions();
					if (currentPermissions != null) {
						foreach(object currentPermission in currentPermissions) {
							string currentPermissionString = currentPermission.ToString();
							if (!remotePermissions.Contains(currentPermissionString)) {
								// missing permission, logout
								FacebookAccess.Logout();
								break;
							}
						}
					}
				}
			});
		}
	}

	/// <summary>
	/// Reads only the first entry of the data array and collects its keys as permission names,
	/// ignoring the values. For {"data":[{"email":1,"user_friends":1}]} the result is
	/// ["email","user_friends"]; any other shape gives an empty list.
	/// </summary>
	private static List<string> ParsePermissionsJsonObject(object obj) {
		List<string> permissions = new List<string>();
		Dictionary<string,object> dict = obj as Dictionary<string,object>;
		if (dict != null) {
			List<object> rootList = dict.GetValueOrNull("data") as List<object>;
			if (rootList != null && rootList.Count > 0) {
				Dictionary<string, object> permissionDict = rootList[0] as Dictionary<string,object>;
				if (permissionDict != null) {
					foreach(KeyValuePair<string,object> pair in permissionDict) {
						string key = pair.Key.ToString();
						if (key != null) {
							permissions.Add(key);
						}
					}
				}
			}
		}
		return permissions;
	}

	/// <summary>
	/// Treats three cases as an OAuth failure: an error containing FileNotFoundException, an error
	/// starting with 400, or no error text plus a response whose error.type is OAuthException. A
	/// non-empty error with other text returns false, even when obj carries an error dictionary.
	/// </summary>
	public static bool IsOAuthException(string error, object obj) {
		if (error != null) {
			if (error.Contains("FileNotFoundException") || error.StartsWith("400")) {
				return true;
			}
		}
		if (string.IsNullOrEmpty(error) && obj != null)  {
			Dictionary<string,object> dict = obj as Dictionary<string,object>;
			if (dict != null) {
				Dictionary<string,object> errorDict = dict.GetValueOrNull("error") as Dictionary<string,object>;
				if (errorDict != null) {
					string type = errorDict.GetValueOrNull("type") as string;
					if (type == "OAuthException") {
						return true;
					}
				}
			}
		}
		return false;
	}

	public static void GetAppAccessToken(string applicationId, string secret, Action<string> completionHandler) {
		Facebook.instance.getAppAccessToken(applicationId, secret, completionHandler);
	}

	public static void ExtendAccessToken() {
	}

	#region permissions

	public static bool IsSessionValid() {
		return FacebookAndroid.isSessionValid();
	}

	public static bool IsAppAccessTokenValid() {
		return Facebook.instance.appAccessToken != null;
	}

	/// <summary>
	/// Set by both login methods and by Ensure*Permissions, and cleared by either login callback.
	/// Session-opened events that arrive while it is false are ignored.
	/// </summary>
	private static bool loggingIn;
	/// <summary>
	/// Requests only MIN_READ_PERMISSIONS. The result comes back through OnLoginSucceeded or
	/// OnLoginFailed.
	/// </summary>
	public static void Login() {
		loggingIn = true;
		FacebookAndroid.loginWithReadPermissions(MIN_READ_PERMISSIONS);
	}

	// Helper method to dedupe the provided permissions against the standard
	// permissions that the application already requires.  This lets us make
	// multiple login requests in different parts of the app, while still requesting
	// the permissions that are critical and while not asking for the same
	// permissions repeatedly.
	private static string[] CombineUniquePermissions(string[] permissions1, string[] permissions2) {
		// Keeps order: all of permissions1 first, including its own duplicates, then the new items
		// of permissions2. For ["email","user_likes"] and ["email","user_friends"] the result is
		// ["email","user_likes","user_friends"].
		List<string> list = new List<string>();
		list.AddRange(permissions1);
		foreach (string item in permissions2) {
			if (!list.Contains(item))
				list.Add(item);
		}
		return list.ToArray();
	}

	/// <summary>
	/// readPermissions must not be null, because the merge passes it to List.AddRange.
	/// </summary>
	public static void LoginWithReadPermissions(string[] readPermissions) {
		if (MIN_READ_PERMISSIONS != null && MIN_READ_PERMISSIONS.Length > 0) {
			readPermissions = CombineUniquePermissions (readPermissions, MIN_READ_PERMISSIONS);
		}
		loggingIn = true;
		FacebookAndroid.loginWithReadPermissions(readPermissions);
	}

	/// <summary>
	/// SupportsCombinedPermissions returns false, so this takes the else branch: it queues the
	/// publish permissions and does a plain read login, and OnLoginSucceeded then reauthorizes for
	/// them.
	/// </summary>
	public static void LoginWithPublishPermissions(string[] publishPermissions) {
		if (SupportsCombinedPermissions ()) {
			LoginWithCombinedPermissions(publishPermissions);
		} else {
			requestingPublishPermissions = publishPermissions;
			Login();
		}
	}

	/// <summary>
	/// Outside the combined branch, the read login carries both the given read permissions and
	/// MIN_READ_PERMISSIONS, and the publish permissions follow by reauthorization.
	/// </summary>
	public static void LoginWithReadAndPublishPermissions(string[] readPermissions, string[] publishPermissions) {
		if (SupportsCombinedPermissions()) {
			// Read permissions come first in the joined array, which is not de-duplicated.
			string[] newPermissions = new string[readPermissions.Length + publishPermissions.Length];
			readPermissions.CopyTo(newPermissions, 0);
			publishPermissions.CopyTo(newPermissions, readPermissions.Length);
			LoginWithCombinedPermissions(newPermissions);
		} else {
			requestingPublishPermissions = publishPermissions;
			LoginWithReadPermissions(readPermissions);
		}
	}

	public static void ReauthorizeWithReadPermissions(string[] readPermissions) {
		reauthorizingPermissions = readPermissions;
		FacebookAndroid.reauthorizeWithReadPermissions(readPermissions);
	}

	/// <summary>
	/// Asks for publish permissions with the FRIENDS default audience. The result arrives in
	/// OnReauthorizationSucceededEvent or OnReauthorizationFailedEvent.
	/// </summary>
	public static void ReauthorizeWithPublishPermissions(string[] publishPermissions) {
		reauthorizingPermissions = publishPermissions;
		FacebookAndroid.reauthorizeWithPublishPermissions(publishPermissions, FacebookSessionDefaultAudience.FRIENDS);
	}

	public static void LoginWithCombinedPermissions(string[] permissions) {}

	/// <summary>
	/// Takes one of three paths. With no session it does a full login. With a session lacking any
	/// listed permission it reauthorizes. With all permissions present it raises loginEvent(true)
	/// at once. In that last case loggingIn is set first because OnLoginSucceeded ignores the call
	/// otherwise, and the call also starts GetBasicInfo.
	/// </summary>
	public static void EnsurePublishPermissions(string[] publishPermissions) {
		if (!IsSessionValid()) {
			LoginWithPublishPermissions(publishPermissions);
		} else if (!HasSessionPermissions(publishPermissions)) {
			ReauthorizeWithPublishPermissions(publishPermissions);
		} else {
			loggingIn = true;
			OnLoginSucceeded(); // we already have the correct permissions
		}
	}

	/// <summary>
	/// Same three paths as EnsurePublishPermissions, using read logins and read reauthorization.
	/// </summary>
	public static void EnsureReadPermissions(string[] readPermissions) {
		if (!IsSessionValid()) {
			LoginWithReadPermissions(readPermissions);
		} else if (!HasSessionPermissions(readPermissions)) {
			ReauthorizeWithReadPermissions(readPermissions);
		} else {
			loggingIn = true;
			OnLoginSucceeded(); // we already have the correct permissions
		}
	}

	public static bool SupportsCombinedPermissions () {
		return false;
	}

	public static List<object> GetSessionPermissions() {
		return FacebookAndroid.getSessionPermissions();
	}

	/// <summary>
	/// Returns false without a valid session or when the plugin returns no list.
	/// List&lt;object&gt;.Contains uses string equality for string entries.
	/// </summary>
	public static bool HasSessionPermission(string permission) {
		if (FacebookAccess.IsSessionValid()) {
			List<object> permissions = FacebookAccess.GetSessionPermissions();
			if (permissions != null) {
				return permissions.Contains(permission);
			}
		}

		return false;
	}

	/// <summary>
	/// Every listed permission must be present. An empty array returns true whenever the session is
	/// valid, and a null list from the plugin returns false only when the array has entries.
	/// </summary>
	public static bool HasSessionPermissions(string[] permissions) {
		if (FacebookAccess.IsSessionValid()) {
			List<object> current = FacebookAccess.GetSessionPermissions();
			foreach (string p in permissions) {
				if (current == null || !current.Contains(p)) {
					return false;
				}
			}
			return true;
		}

		return false;
	}

	#endregion

	/// <summary>
	/// Clears the cached profile, so HasBasicInfo turns false and the next GetBasicInfo queries the
	/// Graph API again.
	/// </summary>
	public static void Logout() {
		FacebookAndroid.logout();
		userId = null;
		userFirstName = null;
		userLastName = null;
		userGender = null;
		userAgeRange = null;
		userPictureUrl = null;
	}


	#region posts

	/// <summary>
	/// The poster classes check for publish permission, log in when allowed, and retry once after
	/// an OAuth error.
	/// </summary>
	public static void PostImage(byte[] image, string message, Action<string, object> completionHandler) {
		FacebookImagePoster poster = new FacebookImagePoster(image, message, completionHandler);
		poster.Start();
	}

	public static void PostFeed(string message, string link, string linkName, string linkToImage, string caption, string description, string actionName, string actionLink, Action<string, object> completionHandler) {
		FacebookFeedPoster poster = new FacebookFeedPoster(message, link, linkName, linkToImage, caption, description, actionName, actionLink, completionHandler);
		poster.Start();
	}

	/// <summary>
	/// The result is true only when there is no error and the response is the string "true" in any
	/// letter case. A dictionary or any other response gives false, and completionHandler may be
	/// null.
	/// </summary>
	public static void PostScore(int score, Action<bool> completionHandler ) {
		Facebook.instance.post("/me/scores?score=" + score.ToString() , delegate ( string error, object obj ) {
			bool result = false;
			if (string.IsNullOrEmpty(error) && !IsOAuthException(error, obj) && obj is string) {
				result = ( ( (string)obj ).ToLower() == "true" );
			}
			
			if ( completionHandler != null ) {
				completionHandler( result );
			}
		});
	}

	public static bool IsFacebookComposerSupported() {
        return false;
	}

	public static bool CanUserUseFacebookComposer() {
		return false;
	}

	public static void ShowFacebookComposer(string message, string imagePath, string link) { }

	#endregion

	public static void PublishOpenGraphStory(string action, string objectType, string objectId, Action<string, object> completionHandler, bool provideLogin) {
		FacebookOpenGraphPoster poster = new FacebookOpenGraphPoster(action, objectType, objectId, completionHandler, provideLogin);
		poster.Start();
	}

	/// <summary>
	/// Reports true when me/likes/{appId} returns a non-empty data array. An error, an OAuth logout
	/// or an empty array reports false, always passing the original error string. completionHandler
	/// must not be null.
	/// </summary>
	public static void GetLikeStatus(string appId, Action<string, bool> completionHandler) {
		Facebook.instance.graphRequest("me/likes/" + appId, delegate (string error, object obj) {
			if (ProcessGraphRequestResponse(error, obj)) {
				Dictionary<string, object> dict = obj as Dictionary<string, object>;
				if (dict != null) {
					List<object> dataList = dict.GetValueOrNull("data") as List<object>;
					if (dataList != null && dataList.Count > 0) {
						completionHandler(error, true);
						return;
					}
				}
			}
			completionHandler(error, false);
		});
	}

	/// <summary>
	/// Returns true only when the error is null or empty and no OAuth failure is found. An OAuth
	/// failure also logs the user out, which clears the cached profile.
	/// </summary>
	private static bool ProcessGraphRequestResponse(string error, object responseObj) {
		if (IsOAuthException(error, responseObj)) {
			Logout();
			return false;
		} else if (!string.IsNullOrEmpty(error)) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Cached until Logout. Once userId is set, no request is made and the handler gets true at once. Fields
	/// absent from a response become null.
	/// </summary>
	public static void GetBasicInfo(Action<bool, string> completionHandler = null) {
		if (HasBasicInfo()) {
			if (completionHandler != null) {
				completionHandler(true, null);
			}
		} else {
			// Each requested field maps onto one static user field. age_range and picture are
			// nested objects that the parsers below reduce to strings.
			Facebook.instance.graphRequest("me?fields=id,first_name,last_name,gender,age_range,picture", delegate (string error, object obj) {
				if (ProcessGraphRequestResponse(error, obj)) {

					Dictionary<string, object> dict = obj as Dictionary<string, object>;
					if (dict != null) {
						userId = dict.GetValueOrNull("id") as string;
						userFirstName = dict.GetValueOrNull("first_name") as string;
						userLastName = dict.GetValueOrNull("last_name") as string;
						userGender = dict.GetValueOrNull("gender") as string;
						userAgeRange = ParseAgeRangeJsonObject(dict.GetValueOrNull("age_range"));
						userPictureUrl = ParsePictureJsonObject(dict.GetValueOrNull("picture"));
						if (completionHandler != null) {
							completionHandler(true, null);
						}
						return;
					}
				}

				// getting basic info is optional, if fail, forge ahead
				if (completionHandler != null) {
					completionHandler(false, error);
				}
			});
		}
	}

	public static bool HasBasicInfo() {
		return userId != null;
	}

	/// <summary>
	/// Reads the picture object through FacebookScoresJSONPictureNode. Returns data.url, or null
	/// when data is missing or data.is_silhouette is true.
	/// </summary>
	public static string ParsePictureJsonObject(object obj) {
		FacebookScoresJSONPictureNode pictureNode = new FacebookScoresJSONPictureNode();
		pictureNode.Initialize(obj);

		if (pictureNode.data != null && !pictureNode.data.is_silhouette) {
			return pictureNode.data.url;
		}
		return null;
	}

	/// <summary>
	/// Builds "min+" when max is absent and "min-max" otherwise: {"min":21} gives "21+" and
	/// {"min":13,"max":17} gives "13-17". Input that is not a dictionary returns null.
	/// </summary>
	public static string ParseAgeRangeJsonObject(object obj) {
		Dictionary<string, object> dict = obj as Dictionary<string, object>;
		if (dict != null) {
			object min = dict.GetValueOrNull("min");
			object max = dict.GetValueOrNull("max");
			if (max == null ) {
				return min + "+";
			} else {
				return min + "-" + max;
			}
		}
		return null;
	}

	/// <summary>
	/// Like GetLikeStatus, this reports only whether {appId}/scores returned a non-empty data
	/// array. The scores themselves are not parsed here.
	/// </summary>
	public static void GetScores(string appId, Action<string, bool> completionHandler) {
		Facebook.instance.graphRequest(appId + "/scores", delegate(string error, object obj) {
			if (ProcessGraphRequestResponse(error, obj)) {
				Dictionary<string, object> dict = obj as Dictionary<string, object>;
				if (dict != null) {
					List<object> dataList = dict.GetValueOrNull("data") as List<object>;
					if (dataList != null && dataList.Count > 0) {
						completionHandler(error, true);
						return;
					}
				}
			}
			completionHandler(error, false);
		});
	}

	#region dialog

	public static void ShowDialog(string dialogType, Dictionary<string, string> options) {
		FacebookAndroid.showDialog(dialogType, options);
	}

    /// <summary>
    /// Opens the apprequests dialog with the caller's title and the app_non_users filter. The app
    /// id comes from MainController.instance.
    /// </summary>
    public static void ShowRequestDialog(string title) {
        string dialogType = "apprequests";

        Dictionary<string, string> options = new Dictionary<string, string>();
        options.Add("title", title);
        options.Add("app_id", MainController.instance.facebookAppId);
        options.Add("filters", "app_non_users");

        ShowDialog(dialogType, options);
    }

	#endregion

}
