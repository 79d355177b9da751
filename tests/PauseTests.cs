/*
 * Drives the paused game through the harness: each test starts a run, taps GUI paths under the
 * pause menu, and then checks the bull, GameManager.Current.backID and stored PlayerPrefs. The
 * backID values the assertions expect follow the screens: 9 while running, 10 on the pause menu,
 * 11 and 12 on sub-pages, and 1 on the main menu. So each test also checks that back navigation
 * lands where it should. Most tests end by asserting that no exception was recorded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseTests
{
	const string Gui = Harness.Gui;
	const string Pause = Gui + "PauseMenu/";

	[Fact]
	public void PauseAndResumeByButtonByTheSystemAndByTheBackKey()
	{
		TestBullMover bull = Harness.ToRun();
		Harness.Tap(Gui + "TopRight/Fence/PauseButton", 1.0f);
		Assert.True(bull.paused);
		// The pause screen sets backID 10, and resuming at the Resume tap brings it back to the 9
		// of a plain run.
		Assert.Equal(10, GameManager.Current.backID);
		float x = bull.transform.localPosition.x;
		// The tilt is held for a full second while paused, and the unchanged x shows steering is
		// ignored. It is reset afterwards so it does not carry into the resumed run.
		Input.acceleration = new Vector3(0.6f, 0, 0);
		Engine.RunSeconds(1.0f);
		Assert.Equal(x, bull.transform.localPosition.x);
		Input.acceleration = Vector3.zero;
		Harness.Tap(Pause + "Buttons/Resume", 1.0f);
		Assert.False(bull.paused);
		Assert.Equal(9, GameManager.Current.backID);

		// A system pause arrives as the OnApplicationPause message rather than a tap. The back key
		// then toggles, resuming first and pausing again on the second press.
		Engine.Broadcast("OnApplicationPause", true);
		Engine.RunSeconds(1.0f);
		Assert.True(bull.paused);
		Harness.Back(1.0f);
		Assert.False(bull.paused);
		Harness.Back(1.0f);
		Assert.True(bull.paused);
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void ThePauseMenusPagesShowScoresSettingsObjectivesAndTheShop()
	{
		// Seeded prefs give known numbers for the score page and for the objective title checked
		// later.
		TestBullMover bull = Harness.ToRun(("LatestScore", 500), ("PB", 900), ("OBJECTIVE_NUMBER", 2));
		Harness.Tap(Gui + "TopRight/Fence/PauseButton", 1.0f);
		Harness.Tap(Pause + "Buttons/HighScore", 1.5f);
		Assert.Equal("500", Harness.Text(Pause + "HighScore/LatestScore/Latest"));
		Assert.Equal("900", Harness.Text(Pause + "HighScore/PersonalBest/PB"));
		Assert.Equal(11, GameManager.Current.backID);
		Harness.Tap(Pause + "Buttons/Back", 1.5f);
		Assert.Equal(10, GameManager.Current.backID);

		Harness.Tap(Pause + "Buttons/Settings", 1.5f);
		Harness.Tap(Pause + "Settings/Controls/Button", 0.2f);
		// These three assertions tie the label, the bull's control type and the stored Controls
		// value together after one toggle.
		Assert.Equal("Control - Tap", Harness.Text(Pause + "Settings/Controls"));
		Assert.Equal(ControlsType.Swipe, bull.controlType);
		Assert.Equal(2, PlayerPrefs.GetInt("Controls"));
		Harness.Back(1.5f);

		Harness.Tap(Pause + "Buttons/Achievements", 2.0f);
		Assert.Equal("Objective 2:", Harness.Text(Pause + "Achievements/Objectives/ObjectivesNumber"));
		Harness.Tap(Pause + "Achievements/SideMenu/StatsBackground", 2.0f);
		Assert.Equal(12, GameManager.Current.backID);
		// Two back presses lead from the stats page (backID 12) to the pause menu (10).
		Harness.Back(2.0f);
		Harness.Back(2.0f);
		Assert.Equal(10, GameManager.Current.backID);

		Harness.Tap(Pause + "Buttons/ShopButton", 2.0f);
		// Rage 15 is bought by tapping it and confirming in the dialog, which stores one unit
		// under RAGESECONDS_15.
		Harness.Tap(Gui + "MeatLockerEntered/IAP/Rage 15/Background", 0.2f);
		Harness.Tap(Gui + "ShopDialog/Yes", 0.2f);
		Assert.Equal("You have sucessfully bought Rage15", Harness.Text(Gui + "IAPFeedback/TextMesh"));
		Assert.Equal(1, PlayerPrefs.GetInt("RAGESECONDS_15"));
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void TheButtonsOfAHiddenPageIgnorePresses()
	{
		Harness.ToRun();
		// HostInput.Tap returns false for a button that is not on screen, so during play neither
		// PlayAgain nor Quit responds.
		Assert.False(HostInput.Tap(Gui + "GameOverMenu/GameOver/PlayAgain"));
		Assert.False(HostInput.Tap(Pause + "Buttons/Quit"));
		Harness.Tap(Gui + "TopRight/Fence/PauseButton", 1.0f);
		Harness.Tap(Pause + "Buttons/Settings", 1.5f);
		// With Settings open, the blood button is still expected to be rejected: no Blood pref is
		// written and the game scene stays loaded.
		Assert.False(HostInput.Tap(Pause + "Settings/BloodSetting/Button"));
		Assert.False(PlayerPrefs.HasKey("Blood"));
		Assert.NotNull(Engine.Lookup("GameScene"));
	}

	[Fact]
	public void TheInGameShopShowsTheBalanceAndCreditsACoinPackOnce()
	{
		Harness.ToRun(("total_coins", 1500));
		Harness.Tap(Gui + "TopRight/Fence/PauseButton", 1.0f);
		Harness.Tap(Pause + "Buttons/ShopButton", 2.0f);
		// The balance is shown with a thousands separator.
		Assert.Equal("1,500", Harness.Text(Gui + "MeatLockerEntered/CurrentCoins/Amount"));
		Harness.Tap(Gui + "MeatLockerEntered/CurrentCoins/Background", 0.5f);
		// Purchases fail by default. Each of the two attempts shows the failure text and logs one
		// line starting with ***FAILED.
		for (int i = 0; i < 2; i++)
		{
			Harness.Tap(Gui + "MeatLockerEntered/IAPCoins/20,000/Button", 0.5f);
			Assert.Equal("20,000 coins not Purchased!!", Harness.Text(Gui + "IAPFeedback/TextMesh"));
			Harness.Tap(Gui + "IAPFeedback/Background", 0.5f);
		}
		Assert.Equal(2, Engine.log.Count(l => l.StartsWith("***FAILED")));
		// Only after succeedNextPurchaseForTest does the pack credit, giving 1500 + 20000 = 21500.
		GoogleIAB.succeedNextPurchaseForTest();
		Harness.Tap(Gui + "MeatLockerEntered/IAPCoins/20,000/Button", 0.5f);
		Assert.Equal(21500, PlayerPrefs.GetInt("total_coins"));
		Harness.Tap(Gui + "IAPFeedback/Background", 0.5f);
		// Two Back taps leave the coin page and then the shop, ending on the pause menu.
		Harness.Tap(Pause + "Buttons/Back", 1.0f);
		Harness.Tap(Pause + "Buttons/Back", 1.0f);
		Assert.Equal(10, GameManager.Current.backID);
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void TheBackKeyResumesAfterTheShopIsLeft()
	{
		TestBullMover bull = Harness.ToRun();
		Harness.Tap(Gui + "TopRight/Fence/PauseButton", 1.0f);
		Harness.Tap(Pause + "Buttons/ShopButton", 2.0f);
		Harness.Tap(Pause + "Buttons/Back", 1.0f);
		Assert.Equal(10, GameManager.Current.backID);
		// After the shop is left by its Back button, the back key must resume play rather than
		// navigate further.
		Harness.Back(1.0f);
		Assert.False(bull.paused);
	}

	[Fact]
	public void QuitGoesBackToTheMenuAndPlayAgainStartsANewRun()
	{
		Harness.ToRun();
		Harness.Tap(Gui + "TopRight/Fence/PauseButton", 1.0f);
		// Quit is given ten seconds to unload GameScene and load MainMenu.
		Harness.Tap(Pause + "Buttons/Quit", 10.0f);
		Assert.Null(Engine.Lookup("GameScene"));
		Assert.NotNull(Engine.Lookup("MainMenu"));
		Assert.Equal(1, GameManager.Current.backID);

		Harness.Tap("MainMenu/MenuSprites/MenuButtons/PlayButton", 12.0f);
		Assert.True(Harness.Bull.gameHasBegun);
		Engine.RunSeconds(1.0f);
		// A hole dropped onto the bull while it is on the ground ends the run, which brings up the
		// game-over menu for PlayAgain.
		Harness.OntoBull(Object.FindObjectOfType(typeof(HoleController)) as HoleController);
		Engine.RunSeconds(6.0f);
		TestBullMover first = Harness.Bull;
		Harness.Tap(Gui + "GameOverMenu/GameOver/PlayAgain", 14.0f);
		// PlayAgain must create a fresh bull instance, not keep the old one.
		Assert.NotSame(first, Harness.Bull);
		Assert.True(Harness.Bull.gameHasBegun);
		Assert.Equal(9, GameManager.Current.backID);
		Assert.Empty(Harness.Exceptions());
	}
}
