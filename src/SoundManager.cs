/*
 * Singleton over three audio sources. PlayLevel, called every frame while Main is in GAME, starts
 * level music and the bike loop together; AllStop silences all three. Effect clips play only when
 * musicEnabled is set.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	static SoundManager instance;
	
	public static SoundManager Instance {
		get {
			return instance;
		}
	}
	
	public AudioSource Level;
	public AudioSource Bike;
	public AudioSource effects;
	
	public AudioClip crashClip;
	public AudioClip crashClip1;
	public AudioClip coinClip;
	public AudioClip bagClip;
	
	void Awake () {
		instance = this;
	}

	void Start () {
		if(!Level) {
			Debug.LogError("Level_Source not setted!");
		}
		AllStop();
	}
	
	public void PlayLevel() {
		if(Preferences.Instance.musicEnabled){
			// The isPlaying check stops the per-frame call from restarting both tracks.
			if(!Level.isPlaying){
				AllStop();
				Level.Play();
				Bike.Play ();
				}
		}else{
			AllStop();
		}
	}
	
	public void AllStop() {
		Level.Stop();
		Bike.Stop();
		effects.Stop();
	}

	public void PlayCrash(){
		PlaySound(crashClip);
		PlaySound(crashClip1);
	}
	public void PlayCoin(){
		PlaySound(coinClip);
	}
	public void PlayBag(){
		PlaySound(bagClip);
	}

	void PlaySound(AudioClip clip) {
		if(Preferences.Instance.musicEnabled){
			effects.PlayOneShot(clip);
		}
	}
}
