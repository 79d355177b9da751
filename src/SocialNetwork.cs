/*
 * Drives Facebook and Twitter login on Android through the plugin's static calls and manager
 * events, and shows the stored usernames. Button handlers choose between login and logout. The
 * login paths subscribe to the result events, and the handlers unsubscribe, save user data to
 * PlayerPrefs and call CheckStatus. The username keys default to "Not Logged In", which
 * CheckStatus copies into the two text meshes. ReAuthFacebook keeps the caller's callbacks in
 * fields until a reauthorization event answers.
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public class SocialNetwork : MonoBehaviour
{
	public delegate void SuccessDelegate (object data);
	public delegate void SuccessDelegateReAuth ();
	public delegate void ErrorDelegate (string error);
	
	/// <summary>
	/// Set by Awake, so Current returns the last instance woken and null before any.
	/// </summary>
	private static SocialNetwork	s_Inst;
	
	public tk2dGuiElement			socialBackground;
	public tk2dButton				facebookButton;
	public tk2dButton				twitterButton;
	public tk2dTextMesh				facebookUsernameText;
	public tk2dTextMesh				twitterUsernameText;
	
	public List<tk2dButton>			listOfEnabledButtons = new List<tk2dButton>();
	
	/// <summary>
	/// Filled by CheckPushActionsAuth from the session permissions; false until it runs.
	/// </summary>
	public bool						_hasPublishPermission;
	public bool						_hasPublishActions;

	/// <summary>
	/// Saved by ReAuthFacebook and called by whichever reauthorization handler fires; a later
	/// ReAuthFacebook call replaces them.
	/// </summary>
	private SuccessDelegateReAuth	successDelegateReauth;
	private ErrorDelegate			errorDelegate;

	public static SocialNetwork Current { get { return s_Inst; } }

	private void Awake()
	{
		s_Inst = this;
		CheckStatus();
	}
	
	public void FacebookPressed()
	{
		Debug.Log ( "Facebook Pressed! " );
		
		// A valid session makes this button a logout; otherwise it starts a login.
		if (FacebookAndroid.isSessionValid ())
		{
			DontLogin();
		}
		else
		{
			LoginToFacebook();
		}
	}
	
	private void LoginToFacebook()
	{
		// Only the email read permission is requested here; publish permissions come later through
		// ReAuthFacebook.
		string[] readPermissions = new string[] { "email" };
		
		FacebookAndroid.loginWithReadPermissions ( readPermissions );
		
		// These three subscriptions stay until the success or failure handler removes all of them.
		FacebookManager.preLoginSucceededEvent += FacebookPreLoginSuccess;
		FacebookManager.sessionOpenedEvent += FacebookLoginSuccess;
		FacebookManager.loginFailedEvent += FacebookLoginFailed;
	}
	
	private void DontLogin()
	{
		FacebookAndroid.logout();
		
		PlayerPrefs.SetString( "FacebookUsername", "Not Logged In" );
		PlayerPrefs.Save();
		
		CheckStatus();
	}
	
	private void FacebookPreLoginSuccess()
	{
		Debug.Log ( "Pre Login Success" );
	}
	
	private void FacebookLoginSuccess()
	{
		GetUserInfo();
		
		FacebookManager.preLoginSucceededEvent -= FacebookPreLoginSuccess;
		FacebookManager.sessionOpenedEvent -= FacebookLoginSuccess;
		FacebookManager.loginFailedEvent -= FacebookLoginFailed;
	}
	
	public void GetUserInfo()
	{
		// On an error or a null result the callback returns early, so PlayerPrefs and the labels
		// keep their old contents.
		Facebook.instance.getMe ( ( error, result ) => 
             {
				if (error != null)
				{
					return;
				}
				else
				{
					// If result is null here, the graph request failed.
					if (result == null)
					{
						return;
					}
					else
					{
						Debug.Log ( "me Graph Request finished: " );
						Debug.Log( result );
						
						// The id is written only while the key still holds its "0" default, so the
						// first stored id is kept across later logins.
						if ( PlayerPrefs.GetString( "FBID", "0" ) == "0" )
						{
							PlayerPrefs.SetString( "FBID", result.id );
						}
						
						PlayerPrefs.SetString( "FBProfileName", result.name );
						PlayerPrefs.SetString( "FBFirstName", result.first_name );
						PlayerPrefs.SetString( "FBLastName", result.last_name );
						PlayerPrefs.SetString( "FBProfileLink", result.link );
						PlayerPrefs.SetString( "FacebookUsername", result.username );
						
						// Hometown and location are nested objects that may be missing; then their
						// keys are left unchanged.
						if ( result.hometown != null )
						{
							PlayerPrefs.SetString( "FBHometown", result.hometown.name );
						}
						if ( result.location != null )
						{
							PlayerPrefs.SetString( "FBLocation", result.location.name );
						}
						
						PlayerPrefs.SetString( "FBGender", result.gender );
						PlayerPrefs.SetString( "FBEmailAddress", result.email );
						PlayerPrefs.Save();
						
						CheckStatus();
					}
				}
             });
	}
	
	private void FacebookLoginFailed ( P31Error obj )
	{
		Debug.Log ( "Failed " + obj.code + " => " + obj.domain + " => " + obj.message + " => " + obj.userInfo );
		
		FacebookManager.preLoginSucceededEvent -= FacebookPreLoginSuccess;
		FacebookManager.sessionOpenedEvent -= FacebookLoginSuccess;
		FacebookManager.loginFailedEvent -= FacebookLoginFailed;
		
		PlayerPrefs.SetString( "FacebookUsername", "Not Logged In" );
		PlayerPrefs.Save();
		
		CheckStatus();
	}
	
	public void ReAuthFacebook ( SuccessDelegateReAuth success, ErrorDelegate error )
	{
		Debug.Log ( "Starting ReAuth" );
		
		string[] _publish_permissions = new string[] { "publish_actions", "publish_stream" };
		
		FacebookManager.reauthorizationSucceededEvent += FacebookReAuthSuccess;
		FacebookManager.reauthorizationFailedEvent += FacebookReAuthFailed;
		
		successDelegateReauth = success;
		errorDelegate = error;
		
		Debug.Log ( "Starting ReAuth 2" );
		
		// Both event handlers are subscribed before this call so its result is caught; the Friends
		// audience applies to the new permissions.
		FacebookAndroid.reauthorizeWithPublishPermissions ( _publish_permissions, FacebookSessionDefaultAudience.Friends );
	}
	
	private void FacebookReAuthSuccess()
	{
		FacebookManager.reauthorizationSucceededEvent -= FacebookReAuthSuccess;
		FacebookManager.reauthorizationFailedEvent -= FacebookReAuthFailed;
		
		Debug.Log ( "Starting ReAuth 4" );
		// Invoked without a null check, so ReAuthFacebook must receive a non-null success
		// callback.
		successDelegateReauth();
	}
	
	private void FacebookReAuthFailed ( P31Error obj )
	{
		Debug.Log ( "Failed " + obj.code + " => " + obj.domain + " => " + obj.message + " => " + obj.userInfo );
		
		FacebookManager.reauthorizationSucceededEvent -= FacebookReAuthSuccess;
		FacebookManager.reauthorizationFailedEvent -= FacebookReAuthFailed;

		Debug.Log ( "Starting ReAuth 5" );
		// The caller gets only the fixed "Failed!" text; the error details go to the log.
		errorDelegate( "Failed!" );
	}
	
	private string FormatJson ( string json )
	{
		// Prefixing a comma, splitting on commas, turning spaces into commas and joining without
		// separators drops every original comma: "a b,c" splits into "", "a b", "c", which become
		// "", "a,b", "c" and join as "a,bc".
		json = "," + json;
		string[] sections;
		string modJson = string.Empty;
			
		sections = json.Split(new [] { ',' });
		
		foreach (string s in sections)
		{
			string tmp = s.Replace( " ", "," );
			
			modJson += tmp;
		}
		
		return modJson;
	}
	
	
	private void completionHandler ( string error, object result )
	{
		if( error != null )
		{
			Debug.LogError( error );
			return;
		}
		
		Utils.logObject( result );
	}
	
	public bool CheckPushActionsAuth()
	{
		List<object> permissions = new List<object>();
		
		permissions = FacebookAndroid.getSessionPermissions();
		
		foreach ( object o in permissions )
		{
			Debug.Log ( o.ToString () );
		}
		
		// True only when both names asked for by ReAuthFacebook are granted; otherwise the two
		// flags are logged.
		_hasPublishActions = FacebookAndroid.getSessionPermissions().Contains ( "publish_actions" );
		_hasPublishPermission = FacebookAndroid.getSessionPermissions().Contains ( "publish_stream" );
		
		if ( _hasPublishActions && _hasPublishPermission )
		{
			return true;
		}
		else
		{
			Debug.Log ( "Publish Actions => " + _hasPublishActions + ", Publish Permissions => " + _hasPublishPermission );
		}
		
		return false;
	}
	
	public void TwitterPressed()
	{
		Debug.Log ( "Twitter Pressed! " );
		
		// A logged-in user is logged out; otherwise the login dialog is shown.
		if ( TwitterAndroid.isLoggedIn() )
		{
			TwitterAndroid.logout();
		}
		else
		{
			LoginToTwitter();
		}
	}
	
	private void LoginToTwitter()
	{
		if ( !TwitterAndroid.isLoggedIn() )
		{
			TwitterAndroid.showLoginDialog();
			
			// The success handler stores the username from the event; the failure handler resets
			// it to the default text.
			TwitterManager.loginSucceededEvent += HandleTwitterManagerloginSucceededEvent;
			TwitterManager.loginFailedEvent += HandleTwitterManagerloginFailedEvent;
		}
		else
		{
			TwitterAndroid.logout();
			
			PlayerPrefs.SetString( "TwitterUsername", "Not Logged In" );
			PlayerPrefs.Save();
			
			CheckStatus();
		}
	}
	
	private void HandleTwitterManagerloginFailedEvent ( string obj )
	{
		Debug.Log ( "Twitter: Login Failed => " + obj );
		
		PlayerPrefs.SetString( "TwitterUsername", "Not Logged In" );
		PlayerPrefs.Save();
		
		CheckStatus();
	}
	
	private void HandleTwitterManagerloginSucceededEvent ( string obj )
	{
		Debug.Log ( "Twitter: Login Success => " + obj );
		
		PlayerPrefs.SetString( "TwitterUsername", obj );
		PlayerPrefs.Save();
		
		CheckStatus();
	}
	
	private void CheckStatus()
	{
		// A missing key reads as "Not Logged In", the same text the logout paths save.
		string fb = PlayerPrefs.GetString( "FacebookUsername", "Not Logged In" );
		string twit = PlayerPrefs.GetString( "TwitterUsername", "Not Logged In" );
		
		facebookUsernameText.text = fb;
		facebookUsernameText.Commit();
		
		twitterUsernameText.text = twit;
		twitterUsernameText.Commit();
	}
}
