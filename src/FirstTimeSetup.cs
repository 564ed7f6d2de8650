/*
 * Writes a default for each key not yet stored: volumes and difficulty at half, music and effects
 * on, and character 0 owned and selected.
 */
using UnityEngine;

public class FirstTimeSetup : MonoBehaviour {
	
	void Start () {
		if(!PlayerPrefs.HasKey("Music Volume")) {
			PlayerPrefs.SetFloat("Music Volume", 0.5f);
		}
		if(!PlayerPrefs.HasKey("Sound FX Volume")) {
			PlayerPrefs.SetFloat("Sound FX Volume", 0.5f);
		}
		if(!PlayerPrefs.HasKey("Music On")) {
			PlayerPrefs.SetInt("Music On", 1);
		}
		if(!PlayerPrefs.HasKey("Sound FX On")) {
			PlayerPrefs.SetInt("Sound FX On", 1);
		}
		if(!PlayerPrefs.HasKey("Difficulty")) {
			PlayerPrefs.SetFloat("Difficulty", 0.5f);
		}
		// Character 0 must start owned, because the player loads whichever character
		// CurrentCharacter names.
		if(!PlayerPrefs.HasKey("0bought")) {
			PlayerPrefs.SetInt("0bought", 1);
		}
		if(!PlayerPrefs.HasKey("CurrentCharacter")) {
			PlayerPrefs.SetString("CurrentCharacter", "0");
		}
	}
	
	void Update () {}
}
