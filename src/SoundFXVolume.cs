/*
 * Copies the stored sound effects volume to this object's AudioSource every frame.
 */
using UnityEngine;

public class SoundFXVolume : MonoBehaviour {
	private AudioSource soundPlayer;
	
	void Start () {
		soundPlayer = gameObject.GetComponent<AudioSource>();
	}
	
	void Update () {
		soundPlayer.volume = PlayerPrefs.GetFloat("Sound FX Volume");
	}
}
