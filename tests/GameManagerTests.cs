/*
 * Builds bare GameManagers on fresh data paths to check what they save to PlayerPrefs and read
 * back: item counts and one-offs, the objective and multiplier, menu settings, and whether an ad
 * shows. A manager built after Engine.Reset on the same path reads what the earlier one saved.
 */
using UnityEngine;
using Xunit;

public class GameManagerTests
{
	static GameManager NewManager()
	{
		return new GameObject("GameManager").AddComponent<GameManager>();
	}

	[Fact]
	public void ItemsBoughtAndUsedAreSavedAndReadBackByANewManager()
	{
		string data = Harness.NewDataPath();
		Engine.Reset(data);
		GameManager gm = NewManager();
		gm.ApplyItem(ItemType.Revive5x);
		gm.ApplyItem(ItemType.Revive3x);
		gm.ApplyItem(ItemType.Rage30);
		gm.ApplyItem(ItemType.DoubleUp);
		// Lives: 5 + 3 - 3 leave 5. Rage30 is applied once and used twice, yet reads 0 after, not
		// -1.
		gm.UseItem(ItemType.Revive3x);
		gm.UseItem(ItemType.Rage30);
		gm.UseItem(ItemType.Rage30);
		gm.UseOneOffItem(OneOffItemType.HOWTOPLAY);

		// Same path again, so the new manager has only the saved prefs to go on.
		Engine.Reset(data);
		GameManager again = NewManager();
		Assert.Equal(5, again.LIVES);
		Assert.Equal(0, again.RAGESECONDS_30);
		Assert.Equal(1, again.DOUBLEUP);
		Assert.Equal(1, PlayerPrefs.GetInt("DOUBLEUP"));
		Assert.True(again.HOWTOPLAY);
		Assert.False(again.TWEETED);
		// ApplyItem grants items without touching coins.
		Assert.Equal(0, PlayerPrefs.GetInt("total_coins"));
	}

	[Fact]
	public void TheObjectiveAdvancesOnlyOnceAllThreeGoalsReachTwentyTimesItsNumber()
	{
		Engine.Reset(Harness.NewDataPath());
		GameManager gm = NewManager();
		gm.HUMANS_HIT = 20;
		gm.WEAPONS_AVOIDED = 20;
		gm.FOOD_COLLECTED = 19;
		gm.CheckAchievements(AchievementType.Human, 20);
		// Food at 19 holds the objective at 1 although the human count reaches 20.
		Assert.Equal(1, gm.OBJECTIVE_NUMBER);
		Assert.Equal(1, gm.MULTIPLIER);

		gm.CheckAchievements(AchievementType.Food, 20);
		// Once food reaches 20 all three goals meet 20 × 1, so the objective becomes 2 and the
		// multiplier doubles to 2.
		Assert.Equal(2, gm.OBJECTIVE_NUMBER);
		Assert.Equal(2, gm.MULTIPLIER);

		gm.CheckAchievements(AchievementType.Weapon, 39);
		// 39 weapons fall short of 20 × 2 = 40.
		Assert.Equal(2, gm.OBJECTIVE_NUMBER);
		gm.ApplyItem(ItemType.SkipCurrentObjective);
		Assert.Equal(3, gm.OBJECTIVE_NUMBER);
		// Skipping advances to 3 and doubles the multiplier again, to 4, which is also saved.
		Assert.Equal(4, gm.MULTIPLIER);
		Assert.Equal(4, PlayerPrefs.GetInt("MULTIPLIER"));
	}

	[Fact]
	public void SettingsAreReadFromTheKeysTheMenusWrite()
	{
		Engine.Reset(Harness.NewDataPath());
		GameManager defaults = NewManager();
		Assert.False(defaults.isBloodOn);
		Assert.True(defaults.vibrate);
		// With no keys saved, blood is off, vibrate is on and controls are Tilt.
		Assert.Equal(ControlsType.Tilt, defaults.controlType);

		PlayerPrefs.SetInt("Blood", 1);
		PlayerPrefs.SetInt("vibrate", 0);
		PlayerPrefs.SetInt("Controls", 2);
		GameManager gm = NewManager();
		Assert.True(gm.isBloodOn);
		Assert.False(gm.vibrate);
		// Controls 2 reads back as Swipe.
		Assert.Equal(ControlsType.Swipe, gm.controlType);
	}

	[Fact]
	public void AnAdIsShownUnlessRemoveAdsWasBought()
	{
		Engine.Reset(Harness.NewDataPath());
		Ads ads = new GameObject("Ads").AddComponent<Ads>();
		ads.ShowAd();
		Assert.Single(Engine.log, l => l.StartsWith("Chartboost: interstitial shown"));

		PlayerPrefs.SetInt("AdsRemoved", 1);
		PlayerPrefs.SetInt("RemoveAds", 1);
		ads.CheckAds();
		ads.ShowAd();
		// With both keys at 1 the ad still shows: the count goes from 1 to 2.
		Assert.Equal(2, Engine.log.FindAll(l => l.StartsWith("Chartboost: interstitial shown")).Count);

		PlayerPrefs.SetInt("RemoveAds", 91764536);
		ads.CheckAds();
		ads.ShowAd();
		// Only this value in RemoveAds stops the ad, leaving the count at 2.
		Assert.Equal(2, Engine.log.FindAll(l => l.StartsWith("Chartboost: interstitial shown")).Count);
	}
}
