/*
 * Plays the tutorial scene reached from a fresh main menu's Play button. WaitForText steps frames
 * until the lesson text starts with the expected words, capped at 60 steps per given second, and
 * then asserts it. A lesson that never advances therefore fails there.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
	const string Gui = Harness.Gui;
	const string Lesson = Gui + "Feedback/Background";

	static void WaitForText(string start, float seconds)
	{
		for (int i = 0; i < 60 * seconds && !Harness.Text(Lesson + "/TextMesh").StartsWith(start); i++) Engine.Step();
		Assert.StartsWith(start, Harness.Text(Lesson + "/TextMesh"));
	}

	[Fact]
	public void TheFirstPlayRunsTheFiveLessonsThenTheGame()
	{
		Harness.ToMainMenu();
		Harness.Tap("MainMenu/MenuSprites/MenuButtons/PlayButton", 10.0f);
		Assert.Contains("Scene loaded: TutorialScene", Engine.log);
		Assert.Null(Harness.Find<CustomGUI>(Gui.TrimEnd('/')).cachedBull);

		Harness.Tap(Lesson, 0.5f);
		WaitForText("Tilt your device to the right", 1);
		// Tilting the wrong way for five seconds leaves the first lesson unchanged. Only the right
		// tilt brings Well Done.
		Input.acceleration = new Vector3(-0.8f, 0, 0);
		Engine.RunSeconds(5.0f);
		Assert.StartsWith("Tilt your device to the right", Harness.Text(Lesson + "/TextMesh"));
		Input.acceleration = new Vector3(0.8f, 0, 0);
		WaitForText("Well Done!", 20);

		Harness.Tap(Lesson, 0.5f);
		Input.acceleration = new Vector3(-0.8f, 0, 0);
		WaitForText("Excellent!!", 20);
		Input.acceleration = Vector3.zero;

		Harness.Tap(Lesson, 5.0f);
		Harness.Tap(Gui + "BottomLeft/Fence/BullHornBacking/BullHorn");
		WaitForText("Awesome!!", 5);

		Harness.Tap(Lesson, 0.5f);
		WaitForText("Brilliant Job!", 90);
		// The last tap loads GameScene, stores Tutorial as 1 and starts a normal run with backID
		// 9.
		Harness.Tap(Lesson, 12.0f);
		Assert.Contains("Scene loaded: GameScene", Engine.log);
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		Assert.NotNull(Harness.Bull);
		Assert.Equal(9, GameManager.Current.backID);
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void TheBackKeyPausesAndResumesTheTutorial()
	{
		Harness.ToMainMenu();
		Harness.Tap("MainMenu/MenuSprites/MenuButtons/PlayButton", 12.0f);
		Assert.True(Harness.Find<TutorialBull>("GameScene/3DStuff/Bull").gameHasBegun);
		// Back pauses, logging Pause with backID 10, and back again resumes.
		Harness.Back(1.0f);
		Assert.Contains("Pause", Engine.log);
		Assert.Equal(10, GameManager.Current.backID);
		Harness.Back(1.0f);
		Assert.Contains("Resume", Engine.log);
		Assert.Equal(9, GameManager.Current.backID);
		Assert.Empty(Harness.Exceptions());
	}
}
