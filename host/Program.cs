using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It registers the scenes, loads the first, runs frames on the
/// stand-in's clock for the seconds asked (or until the game quits) and applies the timed input,
/// printing the log as it goes; at the end the app quits and the saved PlayerPrefs are printed.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		float seconds = 10.0f;
		int seed = 0;
		string data = ".";
		RuntimePlatform platform = RuntimePlatform.Android;
		List<HostInput> inputs = new List<HostInput>();
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--seconds": seconds = float.Parse(args[++i], CultureInfo.InvariantCulture); break;
				case "--seed": seed = int.Parse(args[++i], CultureInfo.InvariantCulture); break;
				case "--data": data = args[++i]; break;
				case "--platform": platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i], true); break;
				default:
					try { inputs.Add(HostInput.Parse(args[i])); }
					catch (FormatException e)
					{
						Console.Error.WriteLine(e.Message);
						Console.Error.WriteLine(HostInput.Grammar);
						return 2;
					}
					break;
			}
		}

		Engine.output = Console.WriteLine;
		Start(data, seed, platform);
		Run(seconds, inputs);
		Engine.Broadcast("OnApplicationQuit");
		PlayerPrefs.Save();

		Console.WriteLine("== PlayerPrefs ==");
		foreach (var kv in PlayerPrefs.All())
			Console.WriteLine(kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
		return 0;
	}

	/// <summary>Resets the engine, registers the scenes and loads the first one on the platform given.</summary>
	public static void Start(string dataPath, int seed = 0, RuntimePlatform platform = RuntimePlatform.Android)
	{
		Engine.Reset(dataPath);
		Engine.Seed(seed);
		Application.platform = platform;
		Scenes.Register();
		Engine.LoadScene(Scenes.First);
	}

	/// <summary>Runs the frames for the seconds asked, applying each input at its time.</summary>
	public static void Run(float seconds, IEnumerable<HostInput> inputs)
	{
		List<HostInput> pending = inputs.OrderBy(i => i.time).ToList();
		int frames = Mathf.RoundToInt(seconds / Engine.frameTime);
		for (int f = 0; f < frames && !Engine.quitRequested; f++)
		{
			float now = (float)(Engine.frameCount * (double)Engine.frameTime);
			while (pending.Count > 0 && pending[0].time <= now + 1e-6f)
			{
				pending[0].Apply();
				pending.RemoveAt(0);
			}
			Engine.Step();
		}
	}
}
