using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	const string Gui = Harness.Gui;

	static T Pool<T>(System.Func<T, bool> which = null) where T : Component
	{
		return Object.FindObjectsOfType(typeof(T)).Cast<T>().First(which ?? (x => true));
	}

	[Fact]
	public void StoredItemsAreUsedAtTheStartLongestRageFirst()
	{
		TestBullMover bull = Harness.ToRun(("RAGESECONDS_30", 1), ("RAGESECONDS_60", 1), ("FULLON", 1));
		Assert.Equal(60f, bull.rageDuration);
		Assert.True(bull.rageBoost);
		Assert.Equal(0, PlayerPrefs.GetInt("RAGESECONDS_60"));
		Assert.Equal(1, PlayerPrefs.GetInt("RAGESECONDS_30"));
		Assert.Equal(0, PlayerPrefs.GetInt("FULLON"));
		Assert.Equal(9, GameManager.Current.backID);
	}

	[Fact]
	public void DressUpOffersTheHatsAndTheRunWaitsForOne()
	{
		Harness.ToMainMenu(("Tutorial", 1), ("PLAYDRESSUP", 1));
		Harness.Tap("MainMenu/MenuSprites/MenuButtons/PlayButton", 14.0f);
		Assert.False(Harness.Bull.gameHasBegun);
		Assert.Equal(0, PlayerPrefs.GetInt("PLAYDRESSUP"));
		Harness.Tap("GameScene/2DStuff/HatSelection/Hat2", 5.0f);
		Assert.Equal("2", Harness.SpriteName("GameScene/3DStuff/Bull/Head/Hat"));
		Assert.True(Harness.Bull.gameHasBegun);
	}

	[Fact]
	public void TiltAndTapSteerTheBullWithinItsBounds()
	{
		TestBullMover bull = Harness.ToRun();
		Input.acceleration = new Vector3(0.6f, 0, 0);
		Engine.RunSeconds(1.0f);
		float right = bull.transform.localPosition.x;
		Engine.RunSeconds(2.0f);
		Assert.InRange(right, 1f, 400f);
		Assert.Equal(400f, bull.transform.localPosition.x);
		Input.acceleration = new Vector3(-0.6f, 0, 0);
		Engine.RunSeconds(4.0f);
		Assert.Equal(-400f, bull.transform.localPosition.x);

		bull = Harness.ToRun(("Controls", 2));
		Assert.Equal(ControlsType.Swipe, bull.controlType);
		Input.touches.Add(new Touch { position = new Vector2(900, 320) });
		Engine.RunSeconds(3.0f);
		Assert.Equal(400f, bull.transform.localPosition.x);
		Input.touches[0] = new Touch { position = new Vector2(60, 320) };
		Engine.RunSeconds(1.0f);
		Assert.True(bull.transform.localPosition.x < 400f);
	}
}
