/*
 * Turns one command-line argument into a timed input and later replays it on the engine's Input
 * state, on buttons and sliders, or as a pause broadcast. Parse rejects bad text before any frame
 * runs, so Program can print Grammar and stop. Run sorts the inputs by time and calls Apply on
 * each one just before its frame steps.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// One timed input of the command line: "SECONDS ACTION [ARGUMENTS]".
/// </summary>
public class HostInput
{
	public const string Grammar =
		"input: \"SECONDS ACTION [ARGUMENTS]\", SECONDS from the start, ACTION one of:\n" +
		"  tap PATH          press the button at the object path (Root/Child/...)\n" +
		"  slide PATH N      touch marker N of the slider at PATH\n" +
		"  tilt X [Z]        set the acceleration (x steers, a rise of z flicks)\n" +
		"  touch X Y         hold a touch at screen point X Y\n" +
		"  release           lift every touch\n" +
		"  key NAME          press and release a key (Escape, LeftArrow, ...) for one frame\n" +
		"  hold NAME         hold a key down; unhold NAME lifts it\n" +
		"  pause | resume    the app is paused or resumed by the system";

	public float time;
	public string action;
	public string[] arguments;

	public static HostInput Parse(string text)
	{
		// Empty entries are dropped, so "2  tap  A" gives time 2, action tap and argument A. A
		// path that holds spaces is split here and joined again with single spaces in Apply.
		string[] parts = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float t;
		// With the invariant culture, "1.5" parses as one and a half whatever the machine's
		// locale.
		if (parts.Length < 2 || !float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out t))
			throw new FormatException("not an input: \"" + text + "\"");
		HostInput input = new HostInput { time = t, action = parts[1], arguments = new string[parts.Length - 2] };
		Array.Copy(parts, 2, input.arguments, 0, input.arguments.Length);
		if (Array.IndexOf(new[] { "tap", "slide", "tilt", "touch", "release", "key", "hold", "unhold", "pause", "resume" }, input.action) < 0)
			throw new FormatException("unknown action: \"" + input.action + "\"");
		return input;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public void Apply()
	{
		Engine.Log("[input " + time.ToString(CultureInfo.InvariantCulture) + "s] " + action + " " + string.Join(" ", arguments));
		switch (action)
		{
			case "tap": Tap(string.Join(" ", arguments)); break;
			case "slide":
				// The last argument is the marker and everything before it is the path: "slide
				// Settings/Music Level 3" looks up "Settings/Music Level" and selects marker 3.
				GameObject s = Engine.Lookup(string.Join(" ", arguments, 0, arguments.Length - 1));
				tk2dSlider slider = s != null ? s.GetComponent<tk2dSlider>() : null;
				if (slider == null) Engine.Log("No slider there");
				else slider.Select(int.Parse(arguments[arguments.Length - 1], CultureInfo.InvariantCulture));
				break;
			case "tilt":
				// Only x changes, plus z when it is given; y keeps its current value.
				Input.acceleration = new Vector3(F(arguments[0]), Input.acceleration.y, arguments.Length > 1 ? F(arguments[1]) : Input.acceleration.z);
				break;
			case "touch":
				// At most one touch is held: a new touch replaces the old one, and the mouse
				// position follows it.
				Input.touches.Clear();
				Input.touches.Add(new Touch { position = new Vector2(F(arguments[0]), F(arguments[1])), phase = TouchPhase.Began });
				Input.mousePosition = new Vector3(F(arguments[0]), F(arguments[1]), 0);
				break;
			case "release": Input.touches.Clear(); break;
			case "key":
				KeyCode k = Key(arguments[0]);
				Input.PressKey(k);
				// The release is handed to Engine.Later instead of done here, so scripts can see
				// the key down before it lifts.
				Engine.Later(() => Input.ReleaseKey(k));
				break;
			case "hold": Input.PressKey(Key(arguments[0])); break;
			case "unhold": Input.ReleaseKey(Key(arguments[0])); break;
			case "pause": Engine.Broadcast("OnApplicationPause", true); break;
			case "resume": Engine.Broadcast("OnApplicationPause", false); break;
		}
	}

	/// <summary>
	/// The match ignores case, so "escape" works. An unknown name throws when the input is applied,
	/// not when it is parsed.
	/// </summary>
	static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

	/// <summary>Presses the button at path, as a touch on it does.</summary>
	public static bool Tap(string path)
	{
		GameObject go = Engine.Lookup(path);
		tk2dButton button = go != null ? go.GetComponent<tk2dButton>() : null;
		if (button == null)
		{
			Engine.Log("No button at " + path);
			return false;
		}
		return button.Press();
	}
}
