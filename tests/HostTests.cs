/*
 * Checks that the host brings the game up as it would on a device: splash and billing init into
 * the main menu, Play through the loading screen into a run, and a full command-line run on a
 * desktop platform steered by a key.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HostTests
{
	[Fact]
	public void TheFirstSceneShowsTheSplashThenTheMainMenu()
	{
		Harness.ToMainMenu();

		Assert.Contains("GoogleIAB.init", Engine.log);
		Assert.Contains("There are 8 items available", Engine.log);
		Assert.Contains("Scene loaded: MainMenu", Engine.log);
		Assert.Null(Engine.Lookup("ParentMenuScene"));
		// backID 1 marks the main menu as the current screen.
		Assert.Equal(1, GameManager.Current.backID);
		Assert.True(Harness.Find<tk2dButton>("MainMenu/MenuSprites/MenuButtons/PlayButton").enabled);
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void PlayGoesThroughTheLoadingScreenIntoARun()
	{
		Harness.ToMainMenu(("Tutorial", 1));
		Harness.Tap("MainMenu/MenuSprites/MenuButtons/PlayButton");
		Engine.RunSeconds(8.0f);

		Assert.Contains(Engine.log, l => l.StartsWith("Text LoadingScene/Background/TipBackground/DYK/Tip: "));
		// An interstitial ad is shown on the way from the menu to the run.
		Assert.Contains("Chartboost: interstitial shown at Default", Engine.log);
		Assert.Contains("Scene loaded: GameScene", Engine.log);
		// Both earlier scenes are unloaded once the game scene is up.
		Assert.Null(Engine.Lookup("MainMenu"));
		Assert.Null(Engine.Lookup("LoadingScene"));
		TestBullMover bull = Harness.Find<TestBullMover>("GameScene/3DStuff/Bull");
		Assert.True(bull.gameHasBegun);
		Assert.Equal(9, GameManager.Current.backID);
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void OnADesktopPlatformTheArrowKeysSteer()
	{
		string data = Harness.NewDataPath();
		Engine.Reset(data);
		PlayerPrefs.SetInt("Tutorial", 1);
		PlayerPrefs.SetInt("VideoPlayed", 1);
		PlayerPrefs.Save();
		// Main gets the platform, the data folder and a 16-second run, then two script lines, each
		// a number, an action and a target: a tap on Play, then holding the right arrow.
		Program.Main(new[] { "--platform", "OSXEditor", "--data", data, "--seconds", "16",
			"3 tap MainMenu/MenuSprites/MenuButtons/PlayButton", "14 hold RightArrow" });
		Engine.output = null;
		// A positive x means the bull moved right while the key was held.
		Assert.True(Harness.Bull.transform.localPosition.x > 0);
	}
}
