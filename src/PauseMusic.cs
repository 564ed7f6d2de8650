/*
 * Every frame, pauses this object's playing AudioSources while the time scale is zero, and
 * unpauses them once time runs again.
 */
using UnityEngine;

public class PauseMusic : MonoBehaviour {
	void Start () {}
	
	void Update () {
		AudioSource[] soundPlayers = gameObject.GetComponents<AudioSource>();
		foreach(AudioSource player in soundPlayers) {
			if(player.isPlaying && Time.timeScale == 0) player.Pause();
			if(Time.timeScale != 0) player.UnPause();
		}
		
	}
}
