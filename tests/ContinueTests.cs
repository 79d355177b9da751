/*
 * Each test drives a run from the splash into a hole, then works the continue offer on the
 * game-over menu: spending three saved lives, buying three with coins, being refused the paid
 * pack, or letting the countdown run out so the score is banked and can be doubled. Every test
 * starts in a fresh data folder through Harness.ToRun, so PlayerPrefs hold only the pairs passed
 * in. As the asserts read it, backID 0 means the offer is up and 9 means a run is in play.
 * Harness.Exceptions must stay empty, so any logged exception fails the test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ContinueTests
{
	const string Gui = Harness.Gui;
	const string Offer = Gui + "GameOverMenu/GameOver/ContinuePlaying/ContinuePlayingBackground/ContinueButton";

	/// <summary>A run that meets a hole on the ground: the continue offer shows.</summary>
	static TestBullMover IntoAHole(params (string key, int value)[] prefs)
	{
		TestBullMover bull = Harness.ToRun(prefs);
		// One second lets the run settle before the hole is moved; OntoBull then takes the first
		// HoleController found, so the test does not depend on which hole that is.
		Engine.RunSeconds(1.0f);
		Harness.OntoBull(Object.FindObjectsOfType(typeof(HoleController)).Cast<HoleController>().First());
		// This check is what every caller relies on before tapping Offer: backID 0 shows the hole
		// ended the run and the offer is up.
		Assert.Equal(0, GameManager.Current.backID);
		return bull;
	}

	[Fact]
	public void WithThreeLivesSavedTheContinueButtonResumesTheRunAndUsesThem()
	{
		// The label shows the count before the spend; with 4 saved the continue takes three,
		// leaving 1.
		TestBullMover bull = IntoAHole(("LIVES", 4));
		Assert.Equal("Lives Left: 4", Harness.Text(Offer + "/AmountBackground/Amount"));
		Harness.Tap(Offer, 5.0f);
		Assert.Equal(1, PlayerPrefs.GetInt("LIVES"));
		Assert.Equal(9, GameManager.Current.backID);
		Assert.False(bull.paused);
		// LatestScore stays 0 because the resumed run never reached the point where a score is
		// written.
		Assert.Equal(0, PlayerPrefs.GetInt("LatestScore"));
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void AContinuedRunHasThreeLivesOneBreathLoopAndOnlyTheNewCountdown()
	{
		TestBullMover bull = IntoAHole(("LIVES", 6));
		Harness.Tap(Offer, 3.1f);
		// Three lives are granted to the resumed run, whatever number was saved before.
		Assert.Equal(3, bull.lifesAvailable.Count);
		// One breath loop turns the puff 10 degrees a frame; the run's first loop, left running, doubled it.
		Transform breath = bull.cachedBreathLeft.transform;
		for (int i = 0; i < 30; i++)
		{
			float before = breath.localEulerAngles.z;
			Engine.Step();
			// The wrap keeps the difference positive: before 5 and after 355 gives 5 - 355 + 360 =
			// 10, one loop's turn, while 20 would mean two loops turning the puff.
			Assert.NotEqual(20, Mathf.RoundToInt(before - breath.localEulerAngles.z + 360) % 360);
		}
		Harness.OntoBull(Object.FindObjectsOfType(typeof(HoleController)).Cast<HoleController>().First());
		// The first death's countdown would have ended now.
		Engine.RunSeconds(1.5f);
		// At 1.5 s after the second hole nothing is saved yet, so the first countdown was
		// cancelled; the next 4 s let the new one run out and write a score.
		Assert.Equal(0, PlayerPrefs.GetInt("LatestScore"));
		Engine.RunSeconds(4.0f);
		Assert.True(PlayerPrefs.GetInt("LatestScore") > 0);
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void WithoutLivesThreeCostTwoHundredThousandCoins()
	{
		IntoAHole(("total_coins", 250000));
		// With no lives saved the offer reads as a sale, and the tap opens the shop dialog instead
		// of resuming.
		Assert.Equal("No Lives Left!!", Harness.Text(Offer + "/AmountBackground/Amount"));
		Harness.Tap(Offer, 0.5f);
		Assert.Equal("Are you sure you want to spend 200,000 coins for 'Revive 3 pack'?", Harness.Text(Gui + "ShopDialog/Background/TextMesh"));
		// Six seconds with the dialog open and still no score saved: the countdown waits on the
		// answer.
		Engine.RunSeconds(6.0f);
		Assert.Equal(0, PlayerPrefs.GetInt("LatestScore"));
		Harness.Tap(Gui + "ShopDialog/Yes", 0.5f);
		// 250,000 - 200,000 = 50,000.
		Assert.Equal(50000, PlayerPrefs.GetInt("total_coins"));
		Assert.StartsWith("You bought 3 more lives!", Harness.Text(Gui + "Feedback/Background/TextMesh"));
		Harness.Tap(Gui + "Feedback/Background", 5.0f);
		// LIVES ends at 0: the three bought are spent at once by the continue that follows the
		// feedback tap.
		Assert.Equal(0, PlayerPrefs.GetInt("LIVES"));
		Assert.Equal(9, GameManager.Current.backID);
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void TooFewCoinsOfferLivesForMoneyWhichBillingLeavesUnpaid()
	{
		IntoAHole(("total_coins", 1000));
		Harness.Tap(Offer, 0.5f);
		Assert.StartsWith("You dont have enough coins", Harness.Text(Gui + "ShopDialog/Background/TextMesh"));
		Harness.Tap(Gui + "ShopDialog/Yes", 0.5f);
		// With too few coins Yes goes to billing; the purchase is logged and ends unpaid, so
		// neither coins nor lives change.
		Assert.Contains(Engine.log, l => l.StartsWith("GoogleIAB.purchaseProduct: ") && l.EndsWith("(unpaid)"));
		Assert.Equal("3 more lives not purchased!", Harness.Text(Gui + "IAPFeedback/TextMesh"));
		Assert.Equal(1000, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("LIVES"));
		Harness.Tap(Gui + "IAPFeedback/Background", 6.0f);
		Assert.True(PlayerPrefs.GetInt("LatestScore") > 0);
		// HostInput.Tap returns false when the button refuses the press, as tk2dButton.Press does
		// when disabled or hidden; no DOUBLEUP was saved here.
		Assert.False(HostInput.Tap(Gui + "GameOverMenu/GameOver/DoubleUpButton"));
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void LeftAloneTheRunEndsAndTheTotalIsBankedAndDoubleUpDoublesIt()
	{
		TestBullMover bull = IntoAHole(("MULTIPLIER", 2), ("PB", 1), ("total_coins", 100), ("DOUBLEUP", 1));
		int humans = bull.humansKilled;
		int score = (int)bull.score;
		Engine.RunSeconds(8.0f);
		// Worked case: 3 humans and a score of 47 give (3 + 47) * 2 = 100, saved as LatestScore
		// and PB, and banked onto 100 coins for 200.
		int total = (humans + score) * 2;
		Assert.Equal(total, PlayerPrefs.GetInt("LatestScore"));
		Assert.Equal(total, PlayerPrefs.GetInt("PB"));
		Assert.Equal(100 + total, PlayerPrefs.GetInt("total_coins"));
		// The "#,#" pattern with the invariant culture groups thousands, so 1234 reads "1,234".
		Assert.Equal(total.ToString("#,#", System.Globalization.CultureInfo.InvariantCulture), Harness.Text(Gui + "GameOverMenu/GameOver/TotalScore/Score"));

		Harness.Tap(Gui + "GameOverMenu/GameOver/DoubleUpButton", 3.0f);
		// Double-up doubles LatestScore and banks the total a second time, consumes the DOUBLEUP
		// item and disables its own button.
		Assert.Equal(total * 2, PlayerPrefs.GetInt("LatestScore"));
		Assert.Equal(100 + total * 2, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("DOUBLEUP"));
		Assert.False(Harness.Find<tk2dButton>(Gui + "GameOverMenu/GameOver/DoubleUpButton").enabled);
		Assert.Empty(Harness.Exceptions());
	}
}
