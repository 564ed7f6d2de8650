/*
 * Every frame, mutes each AudioSource on this object unless the stored Music On flag is exactly 1.
 */
using UnityEngine;

public class MuteMusic : MonoBehaviour {
	private AudioSource[] soundPlayer;
	
	void Start () {
		soundPlayer = gameObject.GetComponents<AudioSource>();
	}

	void Update () {
		bool mute = PlayerPrefs.GetInt("Music On") == 1 ? false : true;
		foreach(AudioSource player in soundPlayer) {
			player.mute = mute;
		}
	}
}
