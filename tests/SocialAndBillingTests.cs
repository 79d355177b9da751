/*
 * Drives the main menu's social and billing paths: Facebook and Twitter login and sharing, the
 * achievements and leaderboard buttons, coin and remove-ads purchases, and a hole-jumping
 * achievement. Results are read from GUI text, PlayerPrefs, GameManager.Current and Engine.log,
 * where posts, progress reports and shown screens appear as lines. Purchases fail unless
 * GoogleIAB.succeedNextPurchaseForTest is called first, so each purchase is checked both refused
 * and paid.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SocialAndBillingTests
{
	const string Menu = "MainMenu/MenuSprites/";
	const string Login = Menu + "CornerStuff/LowerLeftTrans/SocialNetwork/LoginBackground/";
	const string Locker = Menu + "MeatLockerEntered/";

	/// <summary>
	/// Reads the shared alert popup's text fresh on every use.
	/// </summary>
	static string Alert { get { return Harness.Text("Alert/Fade/AlertText"); } }

	[Fact]
	public void LogInShareOnceEachEarningTheOneOffsAndLogOut()
	{
		Harness.ToMainMenu(("PB", 4321));
		Harness.Tap(Login + "FacebookButton", 2.0f);
		// Logging in shows the local player's name on the button and stores it.
		Assert.Equal("localplayer", Harness.Text(Login + "FacebookButton/Status"));
		Assert.Equal("localplayer", PlayerPrefs.GetString("FacebookUsername"));
		Harness.Tap(Login + "TwitterButton", 0.5f);
		Assert.Equal("localplayer", Harness.Text(Login + "TwitterButton/Status"));

		Harness.Tap(Menu + "CornerStuff/LowerRightTrans/ShareButton", 3.0f);
		Harness.Tap(Menu + "Share/FacebookButton", 0.5f);
		// The post includes the seeded personal best with a thousands separator, so 4321 appears
		// as 4,321.
		Assert.Contains(Engine.log, l => l.StartsWith("Facebook post: ") && l.Contains("My Personal Best is: 4,321."));
		Assert.Equal("Message Posted!", Alert);
		Assert.True(GameManager.Current.POSTEDONFB);
		Harness.Tap("Alert/Fade/AlertBacking", 0.5f);
		// After the alert closes, the Twitter share button stays disabled until the feedback
		// background is tapped.
		Assert.False(Harness.Find<tk2dButton>(Menu + "Share/TwitterButton").enabled);
		Harness.Tap(Menu + "SocialFeedback/Background", 0.5f);
		Assert.True(Harness.Find<tk2dButton>(Menu + "Share/TwitterButton").enabled);
		Harness.Tap(Menu + "CornerStuff/UpperLeftTrans/BackButton", 3.0f);

		Harness.Tap(Menu + "CornerStuff/LowerRightTrans/ShareButton", 3.0f);
		Harness.Tap(Menu + "Share/TwitterButton", 0.5f);
		Assert.Contains(Engine.log, l => l.StartsWith("Twitter post: "));
		Assert.Equal("Posted on Twitter", Alert);
		Assert.Equal(1, PlayerPrefs.GetInt("TWEETED"));
		Harness.Tap("Alert/Fade/AlertBacking", 0.5f);
		Harness.Tap(Menu + "Share/FacebookButton", 0.5f);
		// A second Facebook share is refused with an alert, and the log still holds exactly one
		// post.
		Assert.Equal("Already Posted\non Facebook.", Alert);
		Harness.Tap("Alert/Fade/AlertBacking", 0.5f);
		Assert.Single(Engine.log, l => l.StartsWith("Facebook post: "));

		Harness.Tap(Menu + "CornerStuff/UpperLeftTrans/BackButton", 3.0f);
		// Tapping both login buttons again logs both accounts out.
		Harness.Tap(Login + "FacebookButton", 0.5f);
		Harness.Tap(Login + "TwitterButton", 0.5f);
		Assert.Equal("Not Logged in", Harness.Text(Login + "FacebookButton/Status"));
		Assert.Equal("Not Logged in", Harness.Text(Login + "TwitterButton/Status"));
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void TheAchievementsButtonSignsInThenShowsTheLists()
	{
		Harness.ToMainMenu();
		// The first tap only signs in and records alreadySignedInToGP. The achievements screen
		// opens on the next tap.
		Harness.Tap("SocialManager/Achievements", 0.5f);
		Assert.True(Social.localUser.authenticated);
		Assert.Equal(1, PlayerPrefs.GetInt("alreadySignedInToGP"));
		Assert.DoesNotContain("Social.ShowAchievementsUI", Engine.log);
		Harness.Tap("SocialManager/Achievements", 0.5f);
		Harness.Tap("SocialManager/Leaderboards", 0.5f);
		Assert.Contains("Social.ShowAchievementsUI", Engine.log);
		Assert.Contains("Social.ShowLeaderboardUI", Engine.log);
	}

	[Fact]
	public void CoinsAndRemoveAdsStayUnpaidUnlessBillingSaysOtherwise()
	{
		Harness.ToMainMenu(("total_coins", 500));
		// Billing reports no prior purchases, and RemoveAds starts at 0.
		Assert.Contains("You have already purchased 0 items", Engine.log);
		Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
		Harness.Tap(Locker + "CurrentCoins/Background", 2.0f);
		// The coin page uses backID 7, and back from it returns to the main menu's 1.
		Assert.Equal(7, GameManager.Current.backID);
		Harness.Tap(Locker + "IAPCoins/20,000/Button", 0.5f);
		Assert.Equal("20,000 coins not Purchased!!", Harness.Text(Locker + "IAPFeedback/TextMesh"));
		Assert.Equal(500, PlayerPrefs.GetInt("total_coins"));
		Harness.Tap(Locker + "IAPFeedback/Background", 0.5f);

		GoogleIAB.succeedNextPurchaseForTest();
		Harness.Tap(Locker + "IAPCoins/20,000/Button", 0.5f);
		Assert.Equal("20,000 coins Purchased!!", Harness.Text(Locker + "IAPFeedback/TextMesh"));
		// A successful pack gives 500 + 20000 = 20500.
		Assert.Equal(20500, PlayerPrefs.GetInt("total_coins"));
		Harness.Tap(Locker + "IAPFeedback/Background", 0.5f);
		Harness.Back(2.0f);
		Assert.Equal(1, GameManager.Current.backID);

		Harness.Tap(Menu + "RemoveAds/Button", 0.5f);
		Assert.Equal("Ads not Removed!", Harness.Text(Locker + "IAPFeedback/TextMesh"));
		Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
		Harness.Tap(Locker + "IAPFeedback/Background", 0.5f);
		GoogleIAB.succeedNextPurchaseForTest();
		Harness.Tap(Menu + "RemoveAds/Button", 0.5f);
		Assert.Equal("The Ads have been turned off!", Harness.Text(Locker + "IAPFeedback/TextMesh"));
		// A bought remove-ads stores this exact value under RemoveAds.
		Assert.Equal(91764536, PlayerPrefs.GetInt("RemoveAds"));
		Harness.Tap(Locker + "IAPFeedback/Background", 0.5f);

		// Tutorial is marked done so Play goes through LoadingScene. With ads removed, no
		// Chartboost line appears and the no-interstitial line is logged.
		PlayerPrefs.SetInt("Tutorial", 1);
		Harness.Tap(Menu + "MenuButtons/PlayButton", 6.0f);
		Assert.Contains("Scene loaded: LoadingScene", Engine.log);
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("Chartboost:"));
		Assert.Contains("Ads removed: no interstitial", Engine.log);
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void JumpingAHundredHolesInOneRunReportsBullJumper()
	{
		TestBullMover bull = Harness.ToRun(("alreadySignedInToGP", 1));
		bull.tileMover.enabled = false;
		foreach (WeaponController w in Object.FindObjectsOfType(typeof(WeaponController))) w.enabled = false;
		HoleController hole = Object.FindObjectOfType(typeof(HoleController)) as HoleController;
		tk2dButton horn = Harness.Find<tk2dButton>(Harness.Gui + "BottomLeft/Fence/BullHornBacking/BullHorn");
		// Each of the 100 rounds waits up to 600 frames for the previous jump to land, presses the
		// horn, steps once to leave the ground, then drops the hole onto the bull.
		for (int i = 0; i < 100; i++)
		{
			for (int f = 0; f < 600 && bull.isJumping; f++) Engine.Step();
			horn.Press();
			Engine.Step();
			Harness.OntoBull(hole);
			// After 99 holes nothing has been reported yet. The report arrives with the 100th hole
			// and reads bulljumper 100.
			if (i == 98) Assert.DoesNotContain(Engine.log, l => l.StartsWith("Social.ReportProgress: bulljumper"));
		}
		Assert.Equal(100, PlayerPrefs.GetInt("HoleAvoided"));
		Assert.Contains("Social.ReportProgress: bulljumper 100", Engine.log);
		Assert.True(bull.gameHasBegun);
	}
}
