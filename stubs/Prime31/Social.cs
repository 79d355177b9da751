// Stand-in for Prime31's Facebook and Twitter plug-ins (Android) and their shared types. Log-in
// succeeds as one local user; posts and requests are logged and answer success.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Prime31;

namespace Prime31
{
	public class P31Error
	{
		public string message = "", domain = "";
		public int code;
		public Dictionary<string, object> userInfo = new Dictionary<string, object>();
		public override string ToString() { return message; }
	}

	public static class Utils
	{
		public static void logObject(object o) { Engine.Log(o == null ? "null" : o.ToString()); }
	}

	public enum FacebookSessionDefaultAudience { None, OnlyMe, Friends, Everyone }
	public enum FacebookSessionLoginBehavior { SSOWithFallback, SSOOnly, SuppressSSO }

	public class FacebookMeResult
	{
		public class FacebookPlace { public string id, name; }
		public string id, name, first_name, last_name, link, username, gender, email;
		public FacebookPlace hometown, location;
		public override string ToString() { return "<FacebookMeResult> " + name; }
	}

	public class Facebook
	{
		public static readonly Facebook instance = new Facebook();

		public void getMe(Action<string, FacebookMeResult> completionHandler)
		{
			Engine.Log("Facebook.getMe");
			// A fixed local user is returned, not the profile that the real session would fetch.
			FacebookMeResult me = new FacebookMeResult { id = "1", name = FacebookAndroid.userName, first_name = "Local", last_name = "Player", username = FacebookAndroid.userName, link = "", gender = "", email = "" };
			Engine.Later(() => completionHandler(null, me));
		}

		public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler)
		{
			// Nothing is posted here, and the handler always gets success.
			Engine.Log("Facebook post: " + message + " | " + link);
			Engine.Later(() => { if (completionHandler != null) completionHandler(null, "posted"); });
		}
	}

	public class FacebookManager : MonoBehaviour
	{
		public static event Action sessionOpenedEvent;
		public static event Action preLoginSucceededEvent;
		public static event Action<P31Error> loginFailedEvent;
		public static event Action reauthorizationSucceededEvent;
		public static event Action<P31Error> reauthorizationFailedEvent;
		public static event Action<object> graphRequestCompletedEvent;
		public static event Action<P31Error> graphRequestFailedEvent;

		internal static void SessionOpened()
		{
			if (preLoginSucceededEvent != null) preLoginSucceededEvent();
			if (sessionOpenedEvent != null) sessionOpenedEvent();
		}
		internal static void Reauthorized() { if (reauthorizationSucceededEvent != null) reauthorizationSucceededEvent(); }
		internal static void Clear()
		{
			sessionOpenedEvent = null; preLoginSucceededEvent = null; loginFailedEvent = null;
			reauthorizationSucceededEvent = null; reauthorizationFailedEvent = null;
			graphRequestCompletedEvent = null; graphRequestFailedEvent = null;
		}
	}

	public class TwitterManager : MonoBehaviour
	{
		public static event Action<string> loginSucceededEvent;
		public static event Action<string> loginFailedEvent;
		public static event Action<object> requestDidFinishEvent;
		public static event Action<string> requestDidFailEvent;

		internal static void LoggedIn(string user) { if (loginSucceededEvent != null) loginSucceededEvent(user); }
		internal static void RequestFinished(object o) { if (requestDidFinishEvent != null) requestDidFinishEvent(o); }
		internal static void Clear() { loginSucceededEvent = null; loginFailedEvent = null; requestDidFinishEvent = null; requestDidFailEvent = null; }
	}
}

public static class FacebookAndroid
{
	static bool s_Session;
	static readonly List<object> s_Permissions = new List<object>();
	public const string userName = "localplayer";

	static FacebookAndroid()
	{
		Engine.resetting += () => { s_Session = false; s_Permissions.Clear(); FacebookManager.Clear(); };
	}

	public static void init(bool b) { Engine.Log("FacebookAndroid.init"); }
	/// <summary>
	/// Empty body: the behaviour is ignored, while the plug-in applies it to the next log-in.
	/// </summary>
	public static void setSessionLoginBehavior(FacebookSessionLoginBehavior behaviour) { }
	public static bool isSessionValid() { return s_Session; }
	public static List<object> getSessionPermissions() { return s_Permissions.ToList(); }

	/// <summary>
	/// No log-in dialog is shown and every permission asked for is granted, unlike the plug-in,
	/// where the user can refuse.
	/// </summary>
	public static void loginWithReadPermissions(string[] permissions)
	{
		Engine.Log("FacebookAndroid.loginWithReadPermissions: " + string.Join(", ", permissions));
		s_Session = true;
		s_Permissions.AddRange(permissions.Where(p => !s_Permissions.Contains(p)));
		Engine.Later(FacebookManager.SessionOpened);
	}

	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience audience)
	{
		Engine.Log("FacebookAndroid.reauthorizeWithPublishPermissions: " + string.Join(", ", permissions));
		s_Permissions.AddRange(permissions.Where(p => !s_Permissions.Contains(p)));
		Engine.Later(FacebookManager.Reauthorized);
	}

	public static void logout()
	{
		Engine.Log("FacebookAndroid.logout");
		s_Session = false;
		s_Permissions.Clear();
	}
}

public static class TwitterAndroid
{
	static bool s_LoggedIn;
	public const string userName = "localplayer";

	static TwitterAndroid()
	{
		Engine.resetting += () => { s_LoggedIn = false; TwitterManager.Clear(); };
	}

	public static void init(string consumerKey, string consumerSecret) { Engine.Log("TwitterAndroid.init"); }
	public static bool isLoggedIn() { return s_LoggedIn; }

	public static void showLoginDialog()
	{
		// No dialog is shown, and log-in always succeeds as userName.
		Engine.Log("TwitterAndroid.showLoginDialog");
		s_LoggedIn = true;
		Engine.Later(() => TwitterManager.LoggedIn(userName));
	}

	public static void logout()
	{
		Engine.Log("TwitterAndroid.logout");
		s_LoggedIn = false;
	}

	public static void postStatusUpdate(string status)
	{
		// Nothing is sent to Twitter, and requestDidFinishEvent always answers success.
		Engine.Log("Twitter post: " + status);
		Engine.Later(() => TwitterManager.RequestFinished("posted"));
	}
}
