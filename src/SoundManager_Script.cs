/*
 * Gives the game one lasting sound object, reached through _instance. The effect methods each put
 * one clip on this object's own source and play it. Music and level-end calls play, pause or stop
 * the sources on children 0 and 1. The two volume setters apply a value, move the matching slider
 * and save the value to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the music and the sound effects and keeps the volume settings. The first instance is kept
/// across scenes; child 0 holds the music source, child 1 the level fail or complete source, and
/// this object the listener and the effects source.
/// </summary>
public class SoundManager_Script : MonoBehaviour {

	public static SoundManager_Script _instance;

	[Header("### Music ###")]
	public AudioClip mmSound;
	public AudioClip gpSound;
	public AudioClip gpSound_2;
	public AudioClip levelFail;
	public AudioClip levelComplete;

	[Header("### Effects ###")]
	public AudioClip buttonClick;
	public AudioClip cashAddup;
	public AudioClip planeFlying;
	public AudioClip planeDoor;
	public AudioClip mayDay;
	public AudioClip ranOutFuel;
	public AudioClip dropBox;
	public AudioClip death;
	public AudioClip countDown;
	public AudioClip blast;

	public Slider volumeSilder;
	public Slider musicSilder;

	void Awake () {
		// Later copies, such as one built when the menu scene loads again, destroy themselves, so
		// _instance keeps the first object and its sources.
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (gameObject);
		} else if (_instance != this) {
			Destroy (gameObject);
		}
	}

	AudioSource musicSource () {
		return transform.GetChild (0).GetComponent<AudioSource> ();
	}

	AudioSource levelEndSource () {
		return transform.GetChild (1).GetComponent<AudioSource> ();
	}

	void playEffect (AudioClip clip) {
		// All effects share this one source, so a new effect cuts off one that is still playing.
		AudioSource effects = GetComponent<AudioSource> ();
		effects.clip = clip;
		effects.Play ();
	}

	public void playMusic_Sound (AudioClip clip) {
		musicSource ().clip = clip;
		musicSource ().Play ();
	}

	public void gp_Sound_Stop () {
		// Pause keeps the play position, so gp_Sound_Resume continues where the music stopped.
		musicSource ().Pause ();
	}

	public void gp_Sound_Resume () {
		musicSource ().UnPause ();
	}

	public void levelFail_Or_CompleteSound (AudioClip clip) {
		levelEndSource ().clip = clip;
		levelEndSource ().Play ();
	}

	public void Stop_levelFail_Or_CompleteSound () {
		levelEndSource ().Stop ();
	}

	public void set_AudioListinerVolume (float volume) {
		// AudioListener.volume scales every source at once, unlike the music setter, which changes
		// only the source on child 0.
		AudioListener.volume = volume;
		volumeSilder.value = volume;
		PlayerPrefs.SetFloat ("savedVolume", volume);
	}

	public void set_AudioListinerMusic (float volume) {
		musicSource ().volume = volume;
		musicSilder.value = volume;
		PlayerPrefs.SetFloat ("savedMusicVolume", volume);
	}

	public void buttonClickSound () { playEffect (buttonClick); }
	public void cashAddupSound () { playEffect (cashAddup); }
	public void PlaneFlyingSound () { playEffect (planeFlying); }
	public void PlaneDoorEffect () { playEffect (planeDoor); }
	public void MayDaySound () { playEffect (mayDay); }
	public void RanOutFuelSound () { playEffect (ranOutFuel); }
	public void DropBoxEffect () { playEffect (dropBox); }
	public void DeathSoundEffect () { playEffect (death); }
	public void CountDownEffect () { playEffect (countDown); }
	public void BladtSoundEffect () { playEffect (blast); }
}
