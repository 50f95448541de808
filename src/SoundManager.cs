using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays every sound effect and music of the game. A sound id is a SOUNDFX value (34 is
/// SPLASHMUSIC, 42 BUTTONSELECT...) and indexes clips, so clips must be filled in SOUNDFX order.
/// It lives on the managers object and is kept across scene loads, so the music goes on playing
/// from one scene to the next.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	public AudioClip[] clips;							// one clip per SOUNDFX id

	// The music low-pass filter is open at mainFrequence; GameGUI (death) and SceneShop (shop)
	// sweep it down toward minMusicFrequence with the resonance going up to maxMusicResonace.
	public static float mainFrequence = 22000f;
	public float minMusicFrequence = 1000f;
	public float maxMusicResonace = 3f;
	public float filterTimeScale = 1f;					// 1 / seconds of a full sweep

	private AudioSource music;
	private AudioLowPassFilter musicFilter;
	private List<AudioSource> fx = new List<AudioSource>();	// effect sources, reused once they stop
	private List<float> fxFade = new List<float>();			// volume lost per second, 0 when not fading
	private float masterVolume = 1f;
	private bool mute;

	/// <summary>
	/// The music plays on a child object of its own, so its low-pass filter leaves the effects
	/// alone.
	/// </summary>
	void Awake() {
		instance = this;
		DontDestroyOnLoad(gameObject);
		GameObject musicObj = new GameObject("Music");
		musicObj.transform.parent = transform;
		music = musicObj.AddComponent<AudioSource>();
		music.loop = true;
		musicFilter = musicObj.AddComponent<AudioLowPassFilter>();
		ResetLowPassFilter();
	}

	/// <summary>
	/// Runs the FadeOutFX fades. They follow the game's time, so they hold while Time.timeScale is
	/// 0 (a cutscene or the pause menu) and go on when the game does.
	/// </summary>
	void Update() {
		for (int i = 0; i < fx.Count; i++) {
			if (fxFade[i] > 0) {
				fx[i].volume -= fxFade[i] * Time.deltaTime;
				if (fx[i].volume <= 0 || !fx[i].isPlaying) {
					fx[i].Stop();
					fxFade[i] = 0;
				}
			}
		}
	}

	//	-------- effects --------

	public void PlayFX(int id) {
		PlayFX(id, 1f, 1f);
	}

	public void PlayFX(int id, float volume) {
		PlayFX(id, volume, 1f);
	}

	/// <summary>
	/// Plays id at volume (scaled by the master volume) and pitch. Each call takes a free source,
	/// so the same effect can overlap itself.
	/// </summary>
	public void PlayFX(int id, float volume, float pitch) {
		Play(id, volume, pitch, false);
	}

	/// <summary>
	/// Plays id only if it is not already playing, so a playing copy is never restarted or doubled.
	/// </summary>
	public void PlayFXOnce(int id) {
		if (!IsFxPlaying(id))
			PlayFX(id);
	}

	/// <summary>
	/// Plays id only while fewer than count copies of it are playing (e.g. many blinking platforms
	/// switching at once are heard at most three times).
	/// </summary>
	public void PlayFXWithCounter(int id, int count) {
		if (Count(id) < count)
			PlayFX(id);
	}

	/// <summary>
	/// Plays id looped until StopFXLoop (the wall slide).
	/// </summary>
	public void PlayFXLoop(int id, float volume) {
		Play(id, volume, 1f, true);
	}

	public void StopFXLoop(int id) {
		Stop(id, true);
	}

	public void StopFX(int id) {
		Stop(id, false);
	}

	public bool IsFxPlaying(int id) {
		return Count(id) > 0;
	}

	/// <summary>
	/// Fades every playing copy of id to silence over time seconds, then stops it. Calling it again
	/// while the fade runs does not restart the fade.
	/// </summary>
	public void FadeOutFX(int id, float time) {
		for (int i = 0; i < fx.Count; i++) {
			if (fx[i].isPlaying && fx[i].clip == clips[id] && fxFade[i] == 0)
				fxFade[i] = fx[i].volume / time;
		}
	}

	/// <summary>
	/// Seconds played so far by a playing copy of id; 0 when none plays.
	/// </summary>
	public float GetClipTimer(int id) {
		for (int i = 0; i < fx.Count; i++) {
			if (fx[i].isPlaying && fx[i].clip == clips[id])
				return fx[i].time;
		}
		return 0f;
	}

	/// <summary>
	/// The id of the clip with that clip's name (a cutscene page names its sounds by clip), or -1.
	/// </summary>
	public int FindByClip(AudioClip clip) {
		for (int i = 0; i < clips.Length; i++) {
			if (clips[i].name == clip.name)
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Stops every effect (pausing the game, starting the splash music).
	/// </summary>
	public void CleanFx() {
		for (int i = 0; i < fx.Count; i++) {
			fx[i].Stop();
			fxFade[i] = 0;
		}
	}

	/// <summary>
	/// Stops the sounds the level left behind when the shop opens after it; the music keeps
	/// playing for the shop's low-pass sweep.
	/// </summary>
	public void StopBackSound() {
		CleanFx();
	}

	/// <summary>
	/// Stops every effect and the music.
	/// </summary>
	public void CleanSounds() {
		CleanFx();
		StopMusic();
	}

	//	-------- music --------

	/// <summary>
	/// Plays id as the looping music at the master volume, in place of the music playing.
	/// </summary>
	public void PlayMusic(int id) {
		music.clip = clips[id];
		music.volume = masterVolume;
		music.mute = mute;
		music.Play();
	}

	public bool IsMusicPlaying(int id) {
		return music.isPlaying && music.clip == clips[id];
	}

	/// <summary>
	/// Plays the music of the loaded scene unless it is already playing, so it can be called every
	/// frame and a level of the same world as the last one keeps its music going. Levels are build
	/// scene 14 on (LevelLoader's offset); the last level of each world is its boss.
	/// </summary>
	public void PlayLvMusic() {
		string scene = Application.loadedLevelName;
		int lv = Application.loadedLevel - 14;
		LevelLoader loader = LevelLoader.Instance;		// reading it fills the world bounds
		int world = LevelLoader.LevelWorld(lv);
		int id;
		if (scene.Contains("Tutorial"))
			id = (int)SOUNDFX.TUTORIALMUSIC;
		else if (scene.Contains("SecretRoom"))
			id = (int)SOUNDFX.SECRETMUSIC;
		else if (world == -1)
			return;
		else if (lv == LevelLoader.worldMaxLv[world])
			id = (int)SOUNDFX.BOSSMUSIC;
		else if (world == 0)
			id = (int)SOUNDFX.WORLD1MUSIC;
		else if (world == 1)
			id = (int)SOUNDFX.WORLD2MUSIC;
		else
			id = (int)SOUNDFX.WORLD3MUSIC;
		if (!IsMusicPlaying(id))
			PlayMusic(id);
	}

	public void StopMusic() {
		music.Stop();
	}

	// The callers call the music fades every step, so each call is one step of speed per second.
	public void MusicFadeIn(float speed) {
		music.volume = Mathf.Min(music.volume + speed * Time.deltaTime, masterVolume);
	}

	public void MusicFadeOut(float speed, float target) {
		music.volume = Mathf.Max(music.volume - speed * Time.deltaTime, target);
	}

	// The pause menu calls these every frame while Time.timeScale is 0, so each call moves the
	// music volume by speed itself, without the game's time.
	public void PauseFadeIn(float speed, float target) {
		music.volume = Mathf.Min(music.volume + speed, target);
	}

	public void PauseFadeOut(float speed, float target) {
		music.volume = Mathf.Max(music.volume - speed, target);
	}

	/// <summary>
	/// The pause menu's volume slider: sets the master volume and leaves the music to the pause
	/// fades, which hold it at a third of the master volume.
	/// </summary>
	public void PauseVolume(float v) {
		masterVolume = v;
	}

	public void MusicVolume(float v) {
		music.volume = v;
	}

	public float GetMusicVolume() {
		return music.volume;
	}

	//	-------- master volume and mute --------

	/// <summary>
	/// Sets the master volume: the music now, and every effect played from now on.
	/// </summary>
	public void MasterVolume(float v) {
		masterVolume = v;
		music.volume = v;
	}

	public float GetMasterVolume() {
		return masterVolume;
	}

	public bool GetMasterMute() {
		return mute;
	}

	/// <summary>
	/// Mutes or unmutes the music and every effect, and returns the new state.
	/// </summary>
	public bool Mute(bool m) {
		mute = m;
		music.mute = m;
		for (int i = 0; i < fx.Count; i++)
			fx[i].mute = m;
		return mute;
	}

	//	-------- music low-pass filter --------

	public void MusicLowPassFilter(float cutoff, float resonance) {
		musicFilter.cutoffFrequency = cutoff;
		musicFilter.lowpassResonaceQ = resonance;
	}

	public AudioLowPassFilter GetlowPassFilter() {
		return musicFilter;
	}

	public void ResetLowPassFilter() {
		MusicLowPassFilter(mainFrequence, 1f);
	}

	//	-------- sources --------

	// Plays on the first stopped effect source, or on a new one when all are busy.
	private void Play(int id, float volume, float pitch, bool loop) {
		int i = 0;
		while (i < fx.Count && fx[i].isPlaying)
			i++;
		if (i == fx.Count) {
			fx.Add(gameObject.AddComponent<AudioSource>());
			fxFade.Add(0);
		}
		fxFade[i] = 0;
		fx[i].clip = clips[id];
		fx[i].volume = volume * masterVolume;
		fx[i].pitch = pitch;
		fx[i].loop = loop;
		fx[i].mute = mute;
		fx[i].Play();
	}

	// How many copies of id are playing.
	private int Count(int id) {
		int n = 0;
		for (int i = 0; i < fx.Count; i++) {
			if (fx[i].isPlaying && fx[i].clip == clips[id])
				n++;
		}
		return n;
	}

	private void Stop(int id, bool loopsOnly) {
		for (int i = 0; i < fx.Count; i++) {
			if (fx[i].clip == clips[id] && (fx[i].loop || !loopsOnly)) {
				fx[i].Stop();
				fxFade[i] = 0;
			}
		}
	}
}
