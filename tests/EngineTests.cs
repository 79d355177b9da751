/*
 * Two engine-level checks that bypass Harness.ToMainMenu: SoundManager reading saved volume and
 * mute into every source it owns, and the gap in frames between the main menu scene loading and
 * the splash handing over to it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EngineTests
{
	[Fact]
	public void SoundManagerTakesTheSavedVolumeAndMuteIntoItsSources()
	{
		Engine.Reset(Harness.NewDataPath());
		PlayerPrefs.SetFloat("music_volume", 0.5f);
		PlayerPrefs.SetInt("sound_muted", 1);
		GameObject go = new GameObject("SoundManager");
		AudioSource music = go.AddComponent<AudioSource>();
		SoundManager sound = go.AddComponent<SoundManager>();
		sound.BackgroundMusic = new GameObject("BackgroundMusic").AddComponent<AudioSource>();
		Engine.Step();

		Assert.Same(sound, SoundManager.Current);
		Assert.Equal(0.5f, music.volume);
		Assert.True(music.mute);
		Assert.True(sound.BackgroundMusic.mute);
		// The running sound keeps its own 0.2 volume, compared to three decimals, rather than
		// taking the saved 0.5.
		Assert.Equal(0.2f, sound.cachedBullRunningSound.volume, 3);
		AudioSource[] channels = go.GetComponentsInChildren<AudioSource>().Where(a => a.name.StartsWith("Channel")).ToArray();
		// SoundManager adds four child sources named Channel…, and each must come up muted.
		Assert.Equal(4, channels.Length);
		Assert.All(channels, c => Assert.True(c.mute));
	}

	[Fact]
	public void TheSplashWaitsHalfASecondAfterTheMenuLoadsBeforeShowingIt()
	{
		Engine.Reset(Harness.NewDataPath());
		Program.Start(Harness.NewDataPath());
		while (!Engine.log.Contains("Scene loaded: MainMenu")) Engine.Step();
		int loaded = Engine.frameCount;
		while (GameManager.Current.backID != 1) Engine.Step();

		// Exactly 31 frames pass between the load and backID reaching 1.
		Assert.Equal(31, Engine.frameCount - loaded);
		Assert.NotNull(Engine.Lookup("ParentMenuScene"));
		Engine.RunSeconds(1.1f);
		// The splash's root is still there when the menu shows and is gone 1.1 s later.
		Assert.Null(Engine.Lookup("ParentMenuScene"));
	}
}
