/*
 * Drives the main menu from the splash as a player would, then checks each screen through what it
 * shows and what it saves: sound, settings, the one-off rewards, the shop, objectives and stats,
 * links and quitting. Screens are reached by taps through Harness and left with the Back or Escape
 * key, and backID tells which screen is current. Each test starts from fresh PlayerPrefs, apart
 * from the restart at the end of the settings test, which reuses the data folder.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	const string Menu = "MainMenu/MenuSprites/";
	const string Locker = Menu + "MeatLockerEntered/";

	[Fact]
	public void TheSoundButtonMutesAndUnmutes()
	{
		Harness.ToMainMenu();
		Harness.Tap(Menu + "CornerStuff/UpperRightTrans/SoundButton", 0.1f);
		Assert.True(SoundManager.Current.isMuted);
		Assert.True(SoundManager.Current.cachedBackgroundDrumRoll.mute);
		// The mute state is saved as sound_muted 1, and unmuting writes 0 back.
		Assert.Equal(1, PlayerPrefs.GetInt("sound_muted"));
		Harness.Tap(Menu + "CornerStuff/UpperRightTrans/SoundButton", 0.1f);
		Assert.False(SoundManager.Current.isMuted);
		Assert.Equal(0, PlayerPrefs.GetInt("sound_muted"));
	}

	[Fact]
	public void SettingsWriteTheirKeysAndBloodWaitsForTheVilePack()
	{
		Harness.ToMainMenu();
		Harness.Tap(Menu + "CornerStuff/UpperRightTrans/SettingsButton", 1.5f);
		Assert.Equal("Control - Tilt", Harness.Text(Menu + "Settings/Controls"));
		Harness.Tap(Menu + "Settings/BloodSetting/Button", 0.5f);
		Assert.Equal("Go Buy the Vile pack from the Shop!", Harness.Text(Locker + "IAPFeedback/TextMesh"));
		// Without the Vile pack the blood button only points to the shop and writes no Blood key
		// at all.
		Assert.False(PlayerPrefs.HasKey("Blood"));
		Harness.Tap(Locker + "IAPFeedback/Background", 0.5f);

		Harness.Tap(Menu + "Settings/Controls/Button", 0.2f);
		Assert.Equal("Control - Tap", Harness.Text(Menu + "Settings/Controls"));
		// One tap moves Tilt to Tap, saved as Controls 2.
		Assert.Equal(2, PlayerPrefs.GetInt("Controls"));
		Harness.Tap(Menu + "Settings/VibrateSetting/Button", 0.2f);
		Assert.Equal(0, PlayerPrefs.GetInt("vibrate"));
		Assert.True(Harness.Find<tk2dSlider>(Menu + "Settings/MusicVolumeLevel").Select(4));
		// Selecting slider marker 4 saves a music volume of 0.5.
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("music_volume"));
		Harness.Tap(Menu + "Settings/Replay Video/Button", 0.2f);
		Assert.Contains(Engine.log, l => l.StartsWith("Handheld.PlayFullScreenMovie"));

		GameManager.Current.ApplyItem(ItemType.Vile);
		// After the Vile item is applied, the same button turns blood on and saves Blood 1.
		Harness.Tap(Menu + "Settings/BloodSetting/Button", 0.2f);
		Assert.Equal("Blood is on!", Harness.Text(Menu + "Settings/BloodSetting"));
		Assert.Equal(1, PlayerPrefs.GetInt("Blood"));
		Assert.True(GameManager.Current.isBloodOn);
		Assert.Empty(Harness.Exceptions());

		// The next start shows the marker chosen.
		PlayerPrefs.Save();
		// Resetting on the same persistentDataPath keeps the saved prefs, so the restarted menu
		// puts the volume slider back on marker 4.
		Engine.Reset(Application.persistentDataPath);
		Program.Start(Application.persistentDataPath);
		Engine.RunSeconds(2.5f);
		Assert.Equal(4, Harness.Find<tk2dSlider>(Menu + "Settings/MusicVolumeLevel").selectedNum);
	}

	[Fact]
	public void HowToPlayAndHighScoreEarnTheirOneOffsAndFreeCoinsTicksThem()
	{
		Harness.ToMainMenu(("LatestScore", 12345), ("PB", 99999));
		Harness.Tap(Menu + "MenuButtons/HowToPlayButton", 2.5f);
		Assert.Equal(2, GameManager.Current.backID);
		// Opening How To Play (backID 2) sets its one-off; the Back button returns to 1.
		Assert.True(GameManager.Current.HOWTOPLAY);
		Harness.Tap(Menu + "CornerStuff/UpperLeftTrans/BackButton", 3.0f);
		Assert.Equal(1, GameManager.Current.backID);

		Harness.Tap(Menu + "MenuButtons/HighScoreButton", 2.5f);
		Assert.Equal("12,345", Harness.Text(Menu + "HighScore/LatestScore/Latest"));
		Assert.Equal("99,999", Harness.Text(Menu + "HighScore/PersonalBest/PB"));
		// Viewing the high scores saves HIGHSCORE 1, and the scores show grouped by thousands.
		Assert.Equal(1, PlayerPrefs.GetInt("HIGHSCORE"));
		Harness.Back(3.0f);

		Harness.Tap(Menu + "CornerStuff/UpperRightTrans/FreeCoinsButton", 0.5f);
		Assert.Equal(3, GameManager.Current.backID);
		string rows = Menu + "FreeCoins/BackgroundFreeCoins/";
		// The two one-offs just earned show a tick; Tweet and BuyFirstItem, not done, show a
		// cross.
		Assert.Equal("tick", Harness.SpriteName(rows + "HowToPlay/Outcome"));
		Assert.Equal("tick", Harness.SpriteName(rows + "HighScores/Outcome"));
		Assert.Equal("cross", Harness.SpriteName(rows + "Tweet/Outcome"));
		Assert.Equal("cross", Harness.SpriteName(rows + "BuyFirstItem/Outcome"));
		Harness.Back(0.5f);
		Assert.Equal(1, GameManager.Current.backID);
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void TheShopGivesTheFirstItemThenSellsForCoins()
	{
		Harness.ToMainMenu(("total_coins", 20000));
		Harness.Tap(Menu + "MenuButtons/MeatLockerButton", 2.0f);
		Harness.Tap(Menu + "MeatLocker/EnterMeatLockerButton", 2.5f);
		// Entering the meat locker gives backID 4.
		Assert.Equal(4, GameManager.Current.backID);

		Harness.Tap(Locker + "IAP/Rage 30/Background", 0.2f);
		Assert.Equal("As this is your first buy we will give you this for free!", Harness.Text(Locker + "ShopDialog/Background/TextMesh"));
		Harness.Tap(Locker + "ShopDialog/Yes", 0.2f);
		Harness.Tap(Locker + "IAPFeedback/Background", 0.2f);
		Assert.True(GameManager.Current.BOUGHTFIRSTITEM);
		Assert.Equal(1, PlayerPrefs.GetInt("RAGESECONDS_30"));
		// The first buy is free: Rage 30 goes to 1 while the 20,000 coins stay.
		Assert.Equal(20000, PlayerPrefs.GetInt("total_coins"));

		Harness.Tap(Locker + "IAP/Rage 30/Background", 0.2f);
		Assert.Equal("Are you Sure you want to spend 9,000 coins for 'Rage 30'?", Harness.Text(Locker + "ShopDialog/Background/TextMesh"));
		Harness.Tap(Locker + "ShopDialog/No", 0.2f);
		// Answering No leaves the coins alone and says the item was not bought.
		Assert.Equal("You have not bought Rage30", Harness.Text(Locker + "IAPFeedback/TextMesh"));
		Harness.Tap(Locker + "IAPFeedback/Background", 0.2f);
		Assert.Equal(20000, PlayerPrefs.GetInt("total_coins"));

		Harness.Tap(Locker + "IAP/Rage 30/Background", 0.2f);
		Harness.Tap(Locker + "ShopDialog/Yes", 0.2f);
		Harness.Tap(Locker + "IAPFeedback/Background", 0.2f);
		// Yes takes 9,000: 20,000 - 9,000 = 11,000, and the Rage 30 count goes to 2.
		Assert.Equal(11000, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal(2, PlayerPrefs.GetInt("RAGESECONDS_30"));
		Assert.Equal("11,000", Harness.Text(Locker + "CurrentCoins/Amount"));

		Harness.Tap(Locker + "IAP/Vile/Background", 0.2f);
		// With 11,000 coins Vile cannot be afforded, and the dialog is closed by its background.
		Assert.Equal("You dont have enough coins to buy this item!", Harness.Text(Locker + "ShopDialog/Background/TextMesh"));
		Harness.Tap(Locker + "ShopDialog/Background", 0.2f);
		GameManager.Current.ApplyItem(ItemType.DressUp);
		Harness.Tap(Locker + "IAP/Dress Up/Background", 0.2f);
		Assert.Equal("You have already bought this item!", Harness.Text(Locker + "ShopDialog/Background/TextMesh"));
		// An item already owned is refused before any coins are taken.
		Assert.Equal(11000, PlayerPrefs.GetInt("total_coins"));
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void ObjectivesShowWhatRemainsAndStatsShowTheItems()
	{
		Harness.ToMainMenu(("HUMANS_HIT", 47), ("OBJECTIVE_NUMBER", 3), ("MULTIPLIER", 4), ("LIVES", 5));
		Harness.Tap(Menu + "MenuButtons/MeatLockerButton", 2.0f);
		Harness.Tap(Menu + "MeatLocker/AchievementsButton", 2.5f);
		string objectives = Locker + "Achievements/Objectives/";
		Assert.Equal("Objective 3:", Harness.Text(objectives + "ObjectivesNumber"));
		// Objective 3 asks for 20 × 3 = 60 of each: 60 - 47 leaves 13 humans, and with no saved
		// weapon count all 60 remain.
		Assert.Equal("1. Hit 60 Humans. (13 Remaining)", Harness.Text(objectives + "HumanObjectives"));
		Assert.Equal("2. Avoid 60 Weapons. (60 Remaining)", Harness.Text(objectives + "WeaponsObjectives"));
		Assert.Equal(5, GameManager.Current.backID);

		Harness.Tap(Locker + "Achievements/SideMenu/StatsBackground", 2.0f);
		Assert.Equal("5", Harness.Text(Locker + "Achievements/SideMenu/StatsBackground/1Lifes/Amount"));
		// The stats page is backID 6 and shows the 5 saved lives; Back returns to objectives at 5.
		Assert.Equal(6, GameManager.Current.backID);
		Harness.Back(2.0f);
		Assert.Equal(5, GameManager.Current.backID);
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void TheLogoAndTheMailButtonOpenTheirLinksAndBackOnTheMenuQuits()
	{
		Harness.ToMainMenu();
		Harness.Tap(Menu + "CornerStuff/LowerRightTrans/Logo", 0.1f);
		// The logo opens a web link through Application.OpenURL, and the mail button opens a
		// mailto link.
		Assert.Contains("Application.OpenURL: http://www.studio.example", Engine.log);
		Harness.Tap(Menu + "Share/EmailButton", 0.1f);
		Assert.Contains("Application.OpenURL: mailto:?subject=Great&body=Buy", Engine.log);
		Assert.False(Engine.quitRequested);
		Harness.Back(0.1f);
		// Back on the main menu itself asks the engine to quit.
		Assert.True(Engine.quitRequested);
	}
}
