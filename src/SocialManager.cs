using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;

public class SocialManager : MonoBehaviour
{
	private static SocialManager s_Inst;
	// FB
	private bool _hasPublishPermission = false;
	private bool _hasPublishActions = false;

	// Other Flags
	public bool signedInGP;
	public bool alreadySharedFB;
	public bool alreadySharedTwitter;

	// Text for Dictionary
	public TextAsset leaderboardIDs;
	public TextAsset achievementIDs;

	// Message to Post on FB
	private string messageToSend;
	// Told how each Facebook post ended
	public Action<string, object> postCompleted;

	// Store these here
	public Dictionary<string, string> dictionaryOfLeaderboardIDs = new Dictionary<string, string>();
	public Dictionary<string, string> dictionaryOfAchievementIDs = new Dictionary<string, string>();

	// Singleton Method
	public static SocialManager Current{
		get{
			if(s_Inst == null){
				Debug.Log("No Social Manager!!");
			}
			return s_Inst;
		}
	}

	// Make sure we are the right framerate.
	void Awake(){
		s_Inst = this;
#if UNITY_WEBGL
#else
		Application.targetFrameRate = 60;
		#endif
	}

	// Play Games bool update
	void OnAuthCB(bool result){
		alreadySignedInToGP = result;
		if(alreadySignedInToGP){
			PlayerPrefs.SetInt("alreadySignedInToGP", 1);
		} else {
			PlayerPrefs.SetInt("alreadySignedInToGP", 0);
		}
		PlayerPrefs.Save();
	}

	private static Action<bool> gm = null;

	bool alreadySignedInToGP;
	void Start(){
		// Play Games.
		if(PlayerPrefs.GetInt("alreadySignedInToGP",0) == 1){
			alreadySignedInToGP = true;
			Social.localUser.Authenticate(OnAuthCB);
		}

		// Facebook.
		FacebookAndroid.init(true);
		FacebookAndroid.setSessionLoginBehavior(FacebookSessionLoginBehavior.SSOOnly);

		// Twitter.
		TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");

		// Facebook
		FacebookManager.sessionOpenedEvent += () =>
		{
			_hasPublishPermission = FacebookAndroid.getSessionPermissions().Contains("manage_friendlists");
			_hasPublishActions = FacebookAndroid.getSessionPermissions().Contains("publish_actions");
		};

		FacebookManager.reauthorizationSucceededEvent += () =>
		{
			_hasPublishPermission = FacebookAndroid.getSessionPermissions().Contains("manage_friendlists");
			_hasPublishActions = FacebookAndroid.getSessionPermissions().Contains("publish_actions");
		};
	}


	// Facebook Stuff
	void completionHandler(string error, object result)
	{
		if(postCompleted != null) postCompleted(error, result);
		if (error != null)
		{
			Spinner.Current.ToggleSpinner(false, "Message Not Posted!");
			Alert.Current.ToggleAlertView(true, "Message Not Posted!", 0);
			Debug.Log("FB Error: " + error);
			
			alreadySharedFB = false;
		}
		else
		{
			Prime31.Utils.logObject(result);
			
			PostedOnFacebook();
		}
	}

	public void FacebookPressed(string message){
		if(!alreadySharedFB){
			messageToSend = message;
			if(FacebookAndroid.isSessionValid()){
				Spinner.Current.ToggleSpinner(true, "Posting to Facebook...");
				Facebook.instance.postMessageWithLinkAndLinkToImage( message, "share.example/paths", "Paths", "https://images.example/paths-icon.png", "It's all about the Paths.", completionHandler );
				FacebookManager.graphRequestCompletedEvent += graphRequestCompletedEvent;
				FacebookManager.graphRequestFailedEvent += facebookCustomRequestFailed;
			} else {
				Spinner.Current.ToggleSpinner(true, "Logging in to Facebook...");
				FacebookAndroid.loginWithReadPermissions(new string[] { "email" });
				FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
				FacebookManager.loginFailedEvent += loginFailedEvent;
			}
		} else {
			Alert.Current.ToggleAlertView(true, "Already Posted\non Facebook.", 0);
		}
	}
	void sessionOpenedEvent()
	{
		Spinner.Current.ToggleSpinner(false, "Logged in");
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookManager.loginFailedEvent -= loginFailedEvent;
		
		if( _hasPublishActions && _hasPublishPermission)
		{
			FacebookPressed(messageToSend);
		}
		else
		{
			Spinner.Current.ToggleSpinner(true, "Checking...");
			FacebookAndroid.reauthorizeWithPublishPermissions(new string[]{ "publish_actions", "manage_friendlists" }, FacebookSessionDefaultAudience.Friends);
			FacebookManager.reauthorizationSucceededEvent += ReauthSuccess;
			FacebookManager.reauthorizationFailedEvent += ReauthFail;
		}
	}

	void ReauthSuccess(){
		Spinner.Current.ToggleSpinner(false, "Got Auth");
		FacebookPressed(messageToSend);
		FacebookManager.reauthorizationSucceededEvent -= ReauthSuccess;
		FacebookManager.reauthorizationFailedEvent -= ReauthFail;
	}

	void ReauthFail(Prime31.P31Error error){
		Spinner.Current.ToggleSpinner(false, "Didnt get Auth");
		FacebookManager.reauthorizationSucceededEvent -= ReauthSuccess;
		FacebookManager.reauthorizationFailedEvent -= ReauthFail;
		Alert.Current.ToggleAlertView(true, "Couldn't Post!", 0);
	}

	void loginFailedEvent( P31Error error )
	{
		Spinner.Current.ToggleSpinner(false, "Logged in failed");
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookManager.loginFailedEvent -= loginFailedEvent;
		
		Alert.Current.ToggleAlertView(true, "Login Failed!", 0);
	}

	void graphRequestCompletedEvent( object obj )
	{
		FacebookManager.graphRequestCompletedEvent -= graphRequestCompletedEvent;
		FacebookManager.graphRequestFailedEvent -= facebookCustomRequestFailed;
	}

	void facebookCustomRequestFailed( P31Error error )
	{
		FacebookManager.graphRequestCompletedEvent -= graphRequestCompletedEvent;
		FacebookManager.graphRequestFailedEvent -= facebookCustomRequestFailed;
	}

	// Twitter Stuff
	public void TwitterPressed(string message){
		if(!alreadySharedTwitter){
			messageToSend = message;

			if(TwitterAndroid.isLoggedIn()){
				Spinner.Current.ToggleSpinner(true, "Posting to Twitter...");
				TwitterAndroid.postStatusUpdate(message);
				TwitterManager.requestDidFinishEvent += TweetSuccess;
				TwitterManager.requestDidFailEvent += TweetFailed;
			} else {
				Spinner.Current.ToggleSpinner(true, "Logging in to Twitter...");
				TwitterAndroid.showLoginDialog();
				TwitterManager.loginSucceededEvent += TwitterLoginSuccess;
				TwitterManager.loginFailedEvent += TwitterLoginFail;
			}
		} else {
			Alert.Current.ToggleAlertView(true, "Already Posted\non Twitter.", 0);
		}
	}

	void TwitterLoginSuccess(string username){
		Spinner.Current.ToggleSpinner(false, "Login Failed");

		TwitterManager.loginSucceededEvent -= TwitterLoginSuccess;
		TwitterManager.loginFailedEvent -= TwitterLoginFail;
		
		TwitterPressed(messageToSend);
	}
	void TwitterLoginFail(string error){
		Spinner.Current.ToggleSpinner(false, "Login Failed");

		TwitterManager.loginSucceededEvent -= TwitterLoginSuccess;
		TwitterManager.loginFailedEvent -= TwitterLoginFail;

		Alert.Current.ToggleAlertView(true, "Login Failed!", 0);
	}

	void TweetSuccess(object result){
		Spinner.Current.ToggleSpinner(false, "Posted on Twitter");
		TwitterManager.requestDidFinishEvent -= TweetSuccess;
		TwitterManager.requestDidFailEvent -= TweetFailed;
		PostedOnTwitter();
	}

	void TweetFailed(string error){
		Spinner.Current.ToggleSpinner(false, "Not posted on Twitter");
		TwitterManager.requestDidFinishEvent -= TweetSuccess;
		TwitterManager.requestDidFailEvent -= TweetFailed;
		Alert.Current.ToggleAlertView(true, "Message not posted!", 0);
	}

	public void PostedOnTwitter(){
		Alert.Current.ToggleAlertView(true, "Posted on Twitter", 0);
		alreadySharedTwitter = true;
	}

	// Posted on Facebook
	public void PostedOnFacebook(){
		Spinner.Current.ToggleSpinner(false, "Message Posted!");
		Alert.Current.ToggleAlertView(true, "Message Posted!", 0);
		alreadySharedFB = true;
	}

	// Google Play

	// Achievements
	public void AchievementsPressed(){
		// Check to see if we are signed in, if not then sign in, if so then show list.
		if(Social.localUser.authenticated){
			Social.ShowAchievementsUI();
		} else {
			Social.localUser.Authenticate(OnAuthCB);
		}
	}

	// Leaderboards
	public void LeaderboardsPressed(){
		// Check to see if we are signed in, if not then sign in, if so then show list.
		if(Social.localUser.authenticated){
			Social.ShowLeaderboardUI();
		} else {
			Social.localUser.Authenticate(OnAuthCB);
		}
	}

	// Just in Case we ask to log in LOL...
	void Login(){
		GameDialog.Current.DismissGameDialog();
		Social.localUser.Authenticate(OnAuthCB);
	}
	void DontLogin(){
		GameDialog.Current.DismissGameDialog();
	}

	// Report the Score.
	public void ReportScore(long score, string leaderboardID){
		string leaderboardName = GetLeaderboard(leaderboardID);
		
		// Only do if we are logged in!
		if(Social.localUser.authenticated == true){
			Social.ReportScore(score, leaderboardName, (bool success) => {});
		}
	}

	// Unlock an Achievement
	public void UnlockAchievement(string levelNumber){
		string achievementID = GetAchievement(levelNumber);
#if UNITY_WEBGL
#else
		Social.ReportProgress(achievementID, 100.0, OnUnlockAC);
#endif
	}

	public void OnUnlockAC(bool result){
		Debug.Log("GPGUI: OnUnlockAC " + result);
	}

	// Grab ALL Leaderboard IDs, and put them in a dictionary.
	void GetAllLeaderboardIDs(){
		dictionaryOfLeaderboardIDs.Clear();
		string[] stringsInDocument = leaderboardIDs.text.Split("\n"[0]);

		for(int i = 0; i < stringsInDocument.Length; i++){
			string[] templeaderboardInfo = stringsInDocument[i].Split(","[0]);
			if(templeaderboardInfo.Length > 1){
				string key = templeaderboardInfo[1];
				key = key.Replace("\"", string.Empty);
				dictionaryOfLeaderboardIDs.Add( (i+1).ToString(), key );
			}
		}
	}

	// Returns Leaderboard string id from the Dictionary.
	string GetLeaderboard(string levelNumber){
		foreach(KeyValuePair<string, string> thisLeaderboard in dictionaryOfLeaderboardIDs){
			if(thisLeaderboard.Key == levelNumber){
				return thisLeaderboard.Value;
			}
		}
		return string.Empty;
	}

	// Grab ALL Achievement IDs, and put them in a dictionary.
	void GetAllAchievementIDs(){
		dictionaryOfAchievementIDs.Clear();
		string[] stringsInDocument = achievementIDs.text.Split("\n"[0]);
		
		for(int i = 0; i < stringsInDocument.Length; i++){
			string[] tempachievementInfo = stringsInDocument[i].Split(","[0]);
			if(tempachievementInfo.Length > 1){
				string key = tempachievementInfo[1];
				key = key.Replace("\"", string.Empty);
				dictionaryOfAchievementIDs.Add( (i+1).ToString(), key );
			}
		}
	}

	// Returns Achievement string id from the Dictionary.
	string GetAchievement(string levelNumber){
		foreach(KeyValuePair<string, string> thisAchievement in dictionaryOfAchievementIDs){
			if(thisAchievement.Key == levelNumber){
				return thisAchievement.Value;
			}
		}
		return string.Empty;
	}
}
