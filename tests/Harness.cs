using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the host's own registration, in a folder of its own.</summary>
public static class Harness
{
	public static string NewDataPath()
	{
		string path = Path.Combine(Path.GetTempPath(), "bullrun-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(path);
		return path;
	}

	/// <summary>Starts at the splash screen with these PlayerPrefs saved, and runs to the main menu.</summary>
	public static void ToMainMenu(params (string key, int value)[] prefs)
	{
		string data = NewDataPath();
		Engine.Reset(data);
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		PlayerPrefs.SetInt("VideoPlayed", 1);
		PlayerPrefs.Save();
		Program.Start(data);
		Engine.RunSeconds(2.5f);
	}

	public static void Tap(string path) { Assert.True(HostInput.Tap(path), "press on " + path); }

	/// <summary>Taps the button at path, then lets the seconds pass.</summary>
	public static void Tap(string path, float seconds)
	{
		Tap(path);
		Engine.RunSeconds(seconds);
	}

	/// <summary>The back key, then the seconds.</summary>
	public static void Back(float seconds)
	{
		new HostInput { action = "key", arguments = new[] { "Escape" } }.Apply();
		Engine.RunSeconds(seconds);
	}

	public const string Gui = "GameScene/2DStuff/CustomGUI/";

	public static TestBullMover Bull { get { return Find<TestBullMover>("GameScene/3DStuff/Bull"); } }

	/// <summary>From the splash screen through Play (the tutorial done) until the run begins.</summary>
	public static TestBullMover ToRun(params (string key, int value)[] prefs)
	{
		ToMainMenu(prefs.Concat(new[] { ("Tutorial", 1) }).ToArray());
		Tap("MainMenu/MenuSprites/MenuButtons/PlayButton");
		for (int i = 0; i < 60 * 20 && !(Engine.Lookup("GameScene/3DStuff/Bull") != null && Bull.gameHasBegun); i++) Engine.Step();
		Assert.True(Bull.gameHasBegun, "the run began");
		return Bull;
	}

	/// <summary>Puts an entity, with its collider on, where the bull is, so that the next fixed steps make them meet.</summary>
	public static void OntoBull(Component entity)
	{
		entity.transform.position = new Vector3(-100000, 0, 0);
		Engine.Step(2);
		entity.GetComponent<Collider>().enabled = true;
		entity.transform.position = Bull.GetComponent<BoxCollider>().bounds.center;
		// Road items keep their depth on the road: the segment carrying them moves instead.
		float dz = Bull.GetComponent<BoxCollider>().bounds.center.z - entity.transform.position.z;
		for (Transform t = entity.transform; t.parent != null; t = t.parent)
			if (t.parent.GetComponents<CloudTiler>().Length > 0) t.position += new Vector3(0, 0, dz);
		Engine.Step(3);
	}

	public static string Text(string path) { return Find<tk2dTextMesh>(path).shownText; }

	public static string SpriteName(string path) { return Find<tk2dSprite>(path).spriteName; }

	public static T Find<T>(string path) where T : Component { return Engine.Lookup(path).GetComponent<T>(); }

	public static string[] Exceptions() { return Engine.log.Where(l => l.Contains("Exception:")).ToArray(); }
}
