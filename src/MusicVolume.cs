/*
 * Every frame, copies the stored music volume to each AudioSource on this object, so settings
 * changes take effect at once.
 */
using UnityEngine;

public class MusicVolume : MonoBehaviour {
	private AudioSource[] soundPlayer;
	
	void Start () {
		soundPlayer = gameObject.GetComponents<AudioSource>();
	}
	
	void Update () {
		float vol = PlayerPrefs.GetFloat("Music Volume");
		foreach(AudioSource player in soundPlayer) {
			player.volume = vol;
		}
	}
}
