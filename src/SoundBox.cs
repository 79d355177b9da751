/*
 * Turns editor-filled parallel key and clip lists into two lookups, one for sound effects and one
 * for music, both built in Start. Lookups made before Start runs find nothing and return null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SoundBox : MonoBehaviour {

	public List<string> soundEffectKeys = new List<string>(); //Editor
	public List<AudioClip> soundEffectVals = new List<AudioClip>(); //Editor

	private Dictionary<string, AudioClip> m_SoundEffects = new Dictionary<string, AudioClip>();

	public List<string> musicKeys = new List<string>(); //Editor
	public List<AudioClip> musicVals = new List<AudioClip>(); //Editor

	private Dictionary<string, AudioClip> m_Music = new Dictionary<string, AudioClip>();

	void Start() {
		// A mismatch is only logged: the loops below still index values by key count, so a shorter
		// value list throws and extra values are ignored.
		if(soundEffectKeys.Count != soundEffectVals.Count || musicKeys.Count != musicVals.Count) {
			Debug.LogError("Error! Sound Effect Keys & Sound Effect Values don't have the same length");
		}

		for(int i = 0; i < soundEffectKeys.Count; i++) {
			// Add throws on a duplicate or null key.
			m_SoundEffects.Add(soundEffectKeys[i], soundEffectVals[i]);
		}

		for(int i = 0; i < musicKeys.Count; i++) {
			m_Music.Add(musicKeys[i], musicVals[i]);
		}
	}

	/// <summary>
	/// Returns null for an unknown key rather than throwing.
	/// </summary>
	public AudioClip GetSoundForKey(string key) {
		AudioClip soundClip = null;
		m_SoundEffects.TryGetValue(key, out soundClip);
		return soundClip;
	}

	public bool TryGetSoundForKey(string key, out AudioClip clip) {
		return m_SoundEffects.TryGetValue(key, out clip);
	}

	public void AddMusicForKey(AudioClip music, string key) {
		// Throws if the key is already present, including keys that came from the editor lists.
		m_Music.Add(key, music);
	}

	public AudioClip GetMusicForKey(string key) {
		AudioClip musicClip = null;
		m_Music.TryGetValue(key, out musicClip);
		return musicClip;
	}

	public bool TryGetMusicForKey(string key, out AudioClip clip) {
		return m_Music.TryGetValue(key, out clip);
	}

}
