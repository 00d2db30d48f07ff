/*
 * Starts background music on the attached AudioSource only when the stored music value is 1, and
 * plays the gun and reload clips as one-shots only when the stored sounds value is 1.
 */
using UnityEngine;

public class SoundManagerScript : MonoBehaviour {

	public AudioClip SniperGunSound;
	public AudioClip ReloadSound; 
	bool isSound=true,isMusic=true;
	// Use this for initialization
	void Start () {
		// Playback always starts here and is stopped again below when music is off.
		this.audio.Play();
		if(PlayerPrefs.GetInt(Constants.GAME_MUSIC)==1){
			this.audio.Play();
			
			isMusic=true;
		}
		else{
			isMusic=false;

			this.audio.Stop();
		}
		if(PlayerPrefs.GetInt(Constants.GAME_SOUNDS)==1){
			isSound=true;
		}
		else{
			isSound=false;
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Play_SniperGun_Sound(){
		if(isSound){
			this.audio.PlayOneShot(SniperGunSound);
		}
	}
	void Play_Reload_Sound(){
		if(isSound){
			this.audio.PlayOneShot(ReloadSound);
		}
	}
}
