/*
 * Plays the game's audio from one persistent object: a looping music source, four child background
 * loops, and a pool of effect channels created in Start. Saved volume and mute settings are loaded
 * in Start and written back by the property setters, which also push them to the sources. Music
 * changes fade volume once per frame in coroutines, and each effect takes the first idle channel.
 * Start must run before PlaySound, Pause or isMuted are used, because they read the channel array
 * it creates.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

	private static SoundManager s_Inst = null;

	private Transform m_Transform;
	private AudioSource m_AudioSource;
	private AudioSource m_BullRunningSound;
	private AudioSource m_BackgroundDrumRoll;
	private AudioSource m_BackgroundWind;
	private AudioSource m_BackgroundSoundEffect;

	private float m_MusicVolume;
	public AudioSource BackgroundMusic;

	private float m_SoundEffectVolume;

	private bool m_IsMuted;

	private SoundBox m_SoundBox;

	public MonoBehaviour script;

	/// <summary>
	/// Read only in Start, so changing it afterwards does not resize the pool; it caps how many
	/// effects can sound at once.
	/// </summary>
	public int numSoundChannels = 4; //Editor
	private AudioSource[] m_SoundChannels;

	/// <summary>
	/// Logs when no instance exists but still returns null. The most recently awakened manager
	/// replaces any earlier one, which is destroyed.
	/// </summary>
	public static SoundManager Current {
		get {
			if(s_Inst == null) {
				Debug.Log("Error! No Existing Sound Manager!");
			}
			return s_Inst;
		}
	}

	void Awake() {
		if(s_Inst != null && s_Inst != this) {
			Destroy(s_Inst.gameObject);
		}
		s_Inst = this;
	}

	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad(this);
	
		// Settings fall back to 0.75 for music, 0.4 for effects and unmuted; the keys match the
		// ones the property setters write.
		m_MusicVolume = PlayerPrefs.GetFloat("music_volume", 0.75f);
		m_SoundEffectVolume = PlayerPrefs.GetFloat("sound_effect_volume", 0.4f);
		m_IsMuted = PlayerPrefs.GetInt("sound_muted", 0) == 1;

		// Each channel is a child object named Channel1, Channel2 and so on, created non-looping
		// at the saved effect volume and mute.
		m_SoundChannels = new AudioSource[numSoundChannels];
		for(int i = 0; i < numSoundChannels; i++) {
			GameObject soundChannel = new GameObject("Channel" + (i + 1));
			soundChannel.transform.parent = cachedTransform;
			m_SoundChannels[i] = soundChannel.AddComponent<AudioSource>();
			m_SoundChannels[i].loop = false;
			m_SoundChannels[i].volume = m_SoundEffectVolume;
			m_SoundChannels[i].mute = m_IsMuted;
		}

		// The drum roll's mute is not set here, so it keeps its own setting; isMuted only mutes it.
		cachedAudioSource.mute = m_IsMuted;
		cachedAudioSource.volume = m_MusicVolume;
		cachedBullRunningSound.mute = m_IsMuted;
		cachedBackgroundSoundEffect.mute = m_IsMuted;
		cachedBackgroundWind.mute = m_IsMuted;
		// The background loops are scaled from music volume: at the default 0.75 the bull running
		// sound gets 0.3 and the drum roll 0.375.
		cachedBullRunningSound.volume = m_MusicVolume / 2.5f;
		cachedBackgroundDrumRoll.volume = m_MusicVolume / 2f;
		cachedBackgroundSoundEffect.volume = m_MusicVolume;
		cachedBackgroundWind.volume = m_MusicVolume;

		if(BackgroundMusic) {
			// Reads the main source's volume set just above, so at 0.75 the background music plays
			// at 0.075.
			this.BackgroundMusic.volume = this.cachedAudioSource.volume / 10f;
			this.BackgroundMusic.mute = m_IsMuted;
		}
	}

	/// <summary>
	/// The button's toggled state becomes the mute flag; BackgroundMusic is handled here because
	/// the isMuted setter leaves it alone.
	/// </summary>
	public void Mute(tk2dButton sender) {
		this.isMuted = sender.isToggled;
		if(this.BackgroundMusic) {
			this.BackgroundMusic.mute = isMuted;
		}
	}
	
	/// <summary>
	/// A time of exactly zero swaps the clip at once; any other value hands off to the cross-fade
	/// coroutine.
	/// </summary>
	public void PlayMusic(AudioClip music, float crossFadeTime) {
		if(crossFadeTime == 0) {
			// A fade-out leaves the volume at 0, so it is put back first.
			cachedAudioSource.volume = m_MusicVolume;
			cachedAudioSource.clip = music;
			cachedAudioSource.Play();
		}
		else {
			StartCoroutine(coFadeToMusicOver(music, crossFadeTime));
		}
		cachedAudioSource.loop = true;
	}

	public void PlayMusicBullRunning() {
		cachedBullRunningSound.Play();
		cachedBullRunningSound.loop = true;
		cachedBackgroundSoundEffect.Play();
		cachedBackgroundSoundEffect.loop = true;
		cachedBackgroundDrumRoll.Play();
		cachedBackgroundDrumRoll.loop = true;
		cachedBackgroundWind.Play();
		cachedBackgroundWind.loop = true;
	}
	
	/// <summary>
	/// Zero stops at once; otherwise the fade leaves the source at volume 0 with its clip cleared,
	/// which PlayMusic later undoes.
	/// </summary>
	public void StopMusic(float fadeOutTime) {
		if(fadeOutTime == 0) {
			cachedAudioSource.Stop();
			cachedAudioSource.clip = null;
		}
		else {
			StartCoroutine(coFadeOutMusic(fadeOutTime));
		}
	}

	public void StopMusicBullRunning() {
		cachedBullRunningSound.Stop();
		cachedBackgroundSoundEffect.Stop();
		cachedBackgroundDrumRoll.Stop();
		cachedBackgroundWind.Stop();
	}

	/// <summary>
	/// Fades from the saved music volume, not the current one, yielding once a frame; with
	/// fadeOutTime 1 and frames of 0.4s, t goes 0.4, 0.8, then 1.2 clamped to 1, so the last step
	/// lands exactly on 0.
	/// </summary>
	public IEnumerator coFadeOutMusic(float fadeOutTime) {
		
		float t = 0f;
		while (t < fadeOutTime) {
			t += Time.deltaTime;
			if (t > fadeOutTime) {
				t = fadeOutTime;
			}
			cachedAudioSource.volume = Mathf.Lerp(m_MusicVolume, 0f, t/fadeOutTime);
			yield return 0;
		}
	
		cachedAudioSource.clip = null;
	}

	/// <summary>
	/// Splits the time evenly: a cross-fade of 2 fades out over 1 second, then starts the new clip
	/// and fades it up over 1 second.
	/// </summary>
	private IEnumerator coFadeToMusicOver(AudioClip music, float crossFadeTime) {
		float duration = crossFadeTime / 2f;
		yield return StartCoroutine(coFadeOutMusic(duration));
		
		cachedAudioSource.clip = music;
		cachedAudioSource.Play();
		
		float t = 0f;
		while (t < duration) {
			t += Time.deltaTime;
			if(t > duration) {
				t = duration;
			}
			cachedAudioSource.volume = Mathf.Lerp(0f, m_MusicVolume, t/duration);
			yield return 0;
		}
	}

	//Sound Effect
	
	public void PlaySound(AudioClip sound) {
		// Takes the first idle channel; if every channel is playing, the sound is dropped without
		// notice.
		for (int i = 0; i < m_SoundChannels.Length; i++) {
			if(!m_SoundChannels[i].isPlaying) {
				// The volume is reset each time because the scaled overload may have left a lower
				// value on this channel.
				m_SoundChannels[i].volume = m_SoundEffectVolume;
				m_SoundChannels[i].clip = sound;
				m_SoundChannels[i].Play();
				break;
			}
		}
	}
	
	public void PlaySound(AudioClip sound, float volume) {
		for (int i = 0; i < m_SoundChannels.Length; i++) {
			if(!m_SoundChannels[i].isPlaying) {
				m_SoundChannels[i].volume = m_SoundEffectVolume;
				// Scales the effect volume, so a factor of 0.5 at the default 0.4 plays at 0.2.
				m_SoundChannels[i].volume *= volume;
				m_SoundChannels[i].clip = sound;
				m_SoundChannels[i].Play();
				break;
			}
		}
	}

	//Util
	public void Pause() {
		this.cachedAudioSource.Pause();
		this.cachedBullRunningSound.Pause();
		this.cachedBackgroundSoundEffect.Pause();
		this.cachedBackgroundWind.Pause();
		this.cachedBackgroundDrumRoll.Pause();
		for(int i = 0; i < this.m_SoundChannels.Length; i++) {
			this.m_SoundChannels[i].Pause();
		}
	}

	#region Cache
	public Transform cachedTransform {
		get {
			if(m_Transform == null) {
				m_Transform = transform;
			}
			return m_Transform;
		}
	}

	public AudioSource cachedAudioSource {
		get {
			if(m_AudioSource == null) {
				// Uses the AudioSource on this same object through the component shortcut
				// property.
				m_AudioSource = audio;
			}
			return m_AudioSource;
		}
	}

	public AudioSource cachedBullRunningSound {
		get {
			if(m_BullRunningSound == null) {
				// If the named child is missing, FindChild returns null and the GetComponent call
				// throws.
				m_BullRunningSound = cachedTransform.FindChild("BullRunningSound").GetComponent<AudioSource>();
			}
			return m_BullRunningSound;
		}
	}

	public AudioSource cachedBackgroundDrumRoll {
		get {
			if(m_BackgroundDrumRoll == null) {
				m_BackgroundDrumRoll = cachedTransform.FindChild("BackgroundDrumRoll").GetComponent<AudioSource>();
			}
			return m_BackgroundDrumRoll;
		}
	}

	public AudioSource cachedBackgroundWind {
		get {
			if(m_BackgroundWind == null) {
				m_BackgroundWind = cachedTransform.FindChild("BackgroundWind").GetComponent<AudioSource>();
			}
			return m_BackgroundWind;
		}
	}

	public AudioSource cachedBackgroundSoundEffect {
		get {
			if(m_BackgroundSoundEffect == null) {
				m_BackgroundSoundEffect = cachedTransform.FindChild("BackgroundSoundEffect").GetComponent<AudioSource>();
			}
			return m_BackgroundSoundEffect;
		}
	}

	public float musicVolume {
		get {
			return m_MusicVolume;
		}
		set {
			// Applies the same ratios as Start to the music and background sources and saves the
			// value, but leaves BackgroundMusic unchanged.
			m_MusicVolume = value;
			cachedAudioSource.volume = m_MusicVolume;
			cachedBullRunningSound.volume = m_MusicVolume / 2.5f;
			cachedBackgroundDrumRoll.volume = m_MusicVolume / 2f;
			cachedBackgroundSoundEffect.volume = m_MusicVolume;
			cachedBackgroundWind.volume = m_MusicVolume;
			PlayerPrefs.SetFloat("music_volume", m_MusicVolume);
		}
	}

	public float soundEffectVolume {
		get {
			return m_SoundEffectVolume;
		}
		set {
			m_SoundEffectVolume = value;
			PlayerPrefs.SetFloat("sound_effect_volume", m_SoundEffectVolume);

			// The null check lets this run before Start; Start then reads the saved value back, so
			// the setting still reaches the channels.
			if(m_SoundChannels != null) {
				for(int i = 0; i < m_SoundChannels.Length; i++) {
					m_SoundChannels[i].volume = m_SoundEffectVolume;
				}
			}
		}
	}

	public bool isMuted {
		get {
			return m_IsMuted;
		}
		set {
			m_IsMuted = value;
			cachedAudioSource.mute = m_IsMuted;
			cachedBullRunningSound.mute = m_IsMuted;
			cachedBackgroundSoundEffect.mute = m_IsMuted;
			cachedBackgroundWind.mute = m_IsMuted;
			// The drum roll is unmuted only by rage, so here it is only muted.
			if(m_IsMuted) {
				cachedBackgroundDrumRoll.mute = true;
			}

			// There is no null check here, so setting isMuted before Start throws on the missing
			// channel array.
			for(int i = 0; i < m_SoundChannels.Length; i++) {
				m_SoundChannels[i].mute = m_IsMuted;
			}
			PlayerPrefs.SetInt("sound_muted", m_IsMuted ? 1 : 0);
		}
	}

	public SoundBox cachedSoundBox {
		get {
			if(m_SoundBox == null) {
				m_SoundBox = cachedTransform.GetComponent<SoundBox>();
			}
			return m_SoundBox;
		}
	}

	#endregion
}
