// Stands in for Prime31's Facebook plugin for Android (Facebook, FacebookAndroid, FacebookManager): a sign-in service on its own state.
using System;
using System.Collections.Generic;
using Prime31;

namespace Prime31
{
	/// <summary>An error a plugin reports.</summary>
	public class P31Error
	{
		public string message;
	}
}

public enum FacebookSessionDefaultAudience
{
	ONLY_ME,
	FRIENDS,
	EVERYONE
}

/// <summary>The stand-in's own state, set and read by tests: the device's account, the session, the social graph and what the game sent.</summary>
public static class FacebookStandIn
{
	/// <summary>A Facebook account.</summary>
	public class User
	{
		public string id;
		public string firstName;
		public string lastName;
		public string gender;
		/// <summary>Null: the placeholder picture.</summary>
		public string pictureUrl;
		/// <summary>What the account grants when the game asks for it.</summary>
		public List<string> permissions = new List<string>();
	}

	/// <summary>What the game posted: graph path without query, parameters (query ones included), the photo's bytes.</summary>
	public class Post
	{
		public string path;
		public Dictionary<string, object> parameters;
		public byte[] image;
	}

	/// <summary>The account the login dialog signs in with; null, as at the start: login is cancelled.</summary>
	public static User user;
	/// <summary>Permissions of the open session; null, as at the start: signed out.</summary>
	public static List<string> session;
	public static List<User> friends = new List<User>();
	/// <summary>The app's scores by user id; a score the game posts lands here.</summary>
	public static Dictionary<string, int> scores = new Dictionary<string, int>();
	/// <summary>Ids of the pages the user likes.</summary>
	public static List<string> likes = new List<string>();
	/// <summary>Urls of the user's achievements; one the game posts lands here.</summary>
	public static List<string> achievements = new List<string>();
	public static List<Post> posts = new List<Post>();
	/// <summary>Types of the dialogs shown.</summary>
	public static List<string> dialogs = new List<string>();

	/// <summary>Back to the start, as in a new process: no account, signed out, nothing set or posted, no event handlers.</summary>
	public static void Reset()
	{
		FacebookManager.Reset();
		user = null;
		session = null;
		friends.Clear();
		scores.Clear();
		likes.Clear();
		achievements.Clear();
		posts.Clear();
		dialogs.Clear();
	}

	internal static bool signedIn
	{
		get { return session != null && user != null; }
	}

	/// <summary>Adds to the session what the account grants of the asked permissions.</summary>
	internal static void Grant(string[] permissions)
	{
		foreach (string permission in permissions)
		{
			if (user.permissions.Contains(permission) && !session.Contains(permission))
				session.Add(permission);
		}
	}
}

/// <summary>The session side of the plugin; answers come through FacebookManager on the next frame.</summary>
public static class FacebookAndroid
{
	public static void setAppVersion(string version)
	{
	}

	public static void init(bool printKeyHash)
	{
	}

	public static bool isSessionValid()
	{
		return FacebookStandIn.signedIn;
	}

	/// <summary>A copy of the session's permissions; empty when signed out.</summary>
	public static List<object> getSessionPermissions()
	{
		return FacebookStandIn.signedIn ? new List<object>(FacebookStandIn.session) : new List<object>();
	}

	/// <summary>Signs in the device's account with what it grants of the permissions; without an account the login is cancelled.</summary>
	public static void loginWithReadPermissions(string[] permissions)
	{
		StandInCallbacks.Enqueue(delegate
		{
			if (FacebookStandIn.user == null)
			{
				FacebookManager.OnLoginFailed(new P31Error { message = "The user cancelled the login." });
				return;
			}
			if (FacebookStandIn.session == null)
				FacebookStandIn.session = new List<string>();
			FacebookStandIn.Grant(permissions);
			FacebookManager.OnSessionOpened();
		});
	}

	public static void reauthorizeWithReadPermissions(string[] permissions)
	{
		Reauthorize(permissions);
	}

	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
	{
		Reauthorize(permissions);
	}

	/// <summary>Succeeds whenever signed in, even if the account declines some, as Facebook does.</summary>
	static void Reauthorize(string[] permissions)
	{
		StandInCallbacks.Enqueue(delegate
		{
			if (!FacebookStandIn.signedIn)
			{
				FacebookManager.OnReauthorizationFailed(new P31Error { message = "No open session." });
				return;
			}
			FacebookStandIn.Grant(permissions);
			FacebookManager.OnReauthorizationSucceeded();
		});
	}

	public static void logout()
	{
		FacebookStandIn.session = null;
	}

	/// <summary>Records the dialog's type; nothing answers it.</summary>
	public static void showDialog(string dialogType, Dictionary<string, string> options)
	{
		FacebookStandIn.dialogs.Add(dialogType);
	}
}

/// <summary>The plugin's events.</summary>
public static class FacebookManager
{
	public static event Action sessionOpenedEvent;
	public static event Action<P31Error> loginFailedEvent;
	public static event Action reauthorizationSucceededEvent;
	public static event Action<P31Error> reauthorizationFailedEvent;
	public static event Action<bool> facebookComposerCompletedEvent;
	public static event Action<string> dialogCompletedWithUrlEvent;
	public static event Action<P31Error> dialogFailedEvent;

	internal static void Reset()
	{
		sessionOpenedEvent = null;
		loginFailedEvent = null;
		reauthorizationSucceededEvent = null;
		reauthorizationFailedEvent = null;
		facebookComposerCompletedEvent = null;
		dialogCompletedWithUrlEvent = null;
		dialogFailedEvent = null;
	}

	internal static void OnSessionOpened()
	{
		if (sessionOpenedEvent != null)
			sessionOpenedEvent();
	}

	internal static void OnLoginFailed(P31Error error)
	{
		if (loginFailedEvent != null)
			loginFailedEvent(error);
	}

	internal static void OnReauthorizationSucceeded()
	{
		if (reauthorizationSucceededEvent != null)
			reauthorizationSucceededEvent();
	}

	internal static void OnReauthorizationFailed(P31Error error)
	{
		if (reauthorizationFailedEvent != null)
			reauthorizationFailedEvent(error);
	}
}

/// <summary>Graph requests and posts, answered on the next frame from FacebookStandIn, decoded as the plugin decodes JSON.</summary>
public class Facebook
{
	const string NO_SESSION = "400: An active access token must be used.";

	public static Facebook instance = new Facebook();

	/// <summary>Stays null: the stand-in gives out no app token.</summary>
	public string appAccessToken;

	/// <summary>Answers null: the stand-in gives out no app token.</summary>
	public void getAppAccessToken(string applicationId, string secret, Action<string> completionHandler)
	{
		StandInCallbacks.Enqueue(delegate
		{
			if (completionHandler != null)
				completionHandler(null);
		});
	}

	public void graphRequest(string graphPath, Action<string, object> completionHandler)
	{
		StandInCallbacks.Enqueue(delegate
		{
			string error;
			object result = Read(graphPath, out error);
			if (completionHandler != null)
				completionHandler(error, result);
		});
	}

	public void post(string graphPath, Action<string, object> completionHandler)
	{
		post(graphPath, null, completionHandler);
	}

	public void post(string graphPath, Dictionary<string, object> parameters, Action<string, object> completionHandler)
	{
		Send(graphPath, parameters, null, completionHandler);
	}

	public void postImage(byte[] image, string message, Action<string, object> completionHandler)
	{
		Send("me/photos", new Dictionary<string, object> { { "message", message } }, image, completionHandler);
	}

	void Send(string graphPath, Dictionary<string, object> parameters, byte[] image, Action<string, object> completionHandler)
	{
		StandInCallbacks.Enqueue(delegate
		{
			string error;
			object result = Write(graphPath, parameters, image, out error);
			if (completionHandler != null)
				completionHandler(error, result);
		});
	}

	/// <summary>me, me/permissions, me/achievements, me/likes/{page}, me/scores (the user's), {app}/scores (the user's and friends').</summary>
	static object Read(string graphPath, out string error)
	{
		error = null;
		if (!FacebookStandIn.signedIn)
		{
			error = NO_SESSION;
			return null;
		}
		string[] parts = SplitPath(graphPath, null).Split('/');
		if (parts.Length == 1 && parts[0] == "me")
			return UserNode(FacebookStandIn.user);
		if (parts.Length == 2 && parts[0] == "me" && parts[1] == "permissions")
		{
			Dictionary<string, object> granted = new Dictionary<string, object>();
			foreach (string permission in FacebookStandIn.session)
				granted[permission] = 1L;
			return Data(new List<object> { granted });
		}
		if (parts.Length == 2 && parts[0] == "me" && parts[1] == "achievements")
		{
			List<object> list = new List<object>();
			foreach (string url in FacebookStandIn.achievements)
				list.Add(Node("data", Node("achievement", Node("url", url))));
			return Data(list);
		}
		if (parts.Length == 3 && parts[0] == "me" && parts[1] == "likes")
		{
			List<object> list = new List<object>();
			if (FacebookStandIn.likes.Contains(parts[2]))
				list.Add(Node("id", parts[2]));
			return Data(list);
		}
		if (parts.Length == 2 && parts[1] == "scores")
		{
			List<FacebookStandIn.User> users = new List<FacebookStandIn.User>(FacebookStandIn.friends);
			users.Insert(0, FacebookStandIn.user);
			if (parts[0] == "me")
				users.RemoveRange(1, users.Count - 1);
			users.RemoveAll(u => !FacebookStandIn.scores.ContainsKey(u.id));
			users.Sort((a, b) => FacebookStandIn.scores[b.id].CompareTo(FacebookStandIn.scores[a.id]));
			List<object> list = new List<object>();
			foreach (FacebookStandIn.User u in users)
			{
				Dictionary<string, object> entry = Node("user", UserNode(u));
				entry["score"] = (long)FacebookStandIn.scores[u.id];
				list.Add(entry);
			}
			return Data(list);
		}
		error = "404: Unknown path " + graphPath;
		return null;
	}

	/// <summary>Records the post; a score or an achievement also lands in the stand-in's state. Needs publish_actions.</summary>
	static object Write(string graphPath, Dictionary<string, object> parameters, byte[] image, out string error)
	{
		error = null;
		if (!FacebookStandIn.signedIn)
		{
			error = NO_SESSION;
			return null;
		}
		if (!FacebookStandIn.session.Contains("publish_actions"))
		{
			error = "403: (#200) Requires the publish_actions permission.";
			return null;
		}
		Dictionary<string, object> all = parameters != null ? new Dictionary<string, object>(parameters) : new Dictionary<string, object>();
		string path = SplitPath(graphPath, all);
		FacebookStandIn.posts.Add(new FacebookStandIn.Post { path = path, parameters = all, image = image });
		object value;
		if (path == "me/scores" && all.TryGetValue("score", out value))
		{
			FacebookStandIn.scores[FacebookStandIn.user.id] = Convert.ToInt32(value);
			return "true";
		}
		if (path == "me/achievements" && all.TryGetValue("achievement", out value))
		{
			if (!FacebookStandIn.achievements.Contains(value.ToString()))
				FacebookStandIn.achievements.Add(value.ToString());
			return "true";
		}
		return Node("id", FacebookStandIn.user.id + "_" + FacebookStandIn.posts.Count);
	}

	/// <summary>The path without slashes at the ends or query; the query's pairs go into query when given.</summary>
	static string SplitPath(string graphPath, Dictionary<string, object> query)
	{
		string path = graphPath.Trim('/');
		int mark = path.IndexOf('?');
		if (mark < 0)
			return path;
		if (query != null)
		{
			foreach (string pair in path.Substring(mark + 1).Split('&'))
			{
				int equals = pair.IndexOf('=');
				if (equals > 0)
					query[pair.Substring(0, equals)] = pair.Substring(equals + 1);
			}
		}
		return path.Substring(0, mark).TrimEnd('/');
	}

	static Dictionary<string, object> UserNode(FacebookStandIn.User user)
	{
		Dictionary<string, object> node = new Dictionary<string, object>();
		node["id"] = user.id;
		if (user.firstName != null)
			node["first_name"] = user.firstName;
		if (user.lastName != null)
			node["last_name"] = user.lastName;
		if (user.gender != null)
			node["gender"] = user.gender;
		Dictionary<string, object> picture = Node("is_silhouette", user.pictureUrl == null);
		if (user.pictureUrl != null)
			picture["url"] = user.pictureUrl;
		node["picture"] = Node("data", picture);
		return node;
	}

	static Dictionary<string, object> Node(string key, object value)
	{
		return new Dictionary<string, object> { { key, value } };
	}

	static Dictionary<string, object> Data(List<object> list)
	{
		return Node("data", list);
	}
}
