/*
 * Every frame, mutes this object's AudioSource unless the stored Sound FX On flag equals 1.
 */
using UnityEngine;

public class MuteSoundFX : MonoBehaviour {
	private AudioSource soundPlayer;
	
	void Start () {
		soundPlayer = gameObject.GetComponent<AudioSource>();
	}
	
	void Update () {
		bool mute = PlayerPrefs.GetInt("Sound FX On") == 1 ? false : true;
		soundPlayer.mute = mute;
	}
}
