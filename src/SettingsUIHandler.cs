/*
 * Settings-screen callbacks: each slider or toggle writes its value straight into stored
 * preferences, toggles as 1 or 0, and the volume and mute components read them every frame. Escape
 * and back load the menu, and openCredits loads the credits scene.
 */
using UnityEngine;

public class SettingsUIHandler : MonoBehaviour {
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) Application.LoadLevel("MenuScene");
	}
	
	public void changeMusicVolume(float value) {
		PlayerPrefs.SetFloat("Music Volume", value);
	}
	
	public void changeSoundFXVolume(float value) {
		PlayerPrefs.SetFloat("Sound FX Volume", value);
	}
	
	public void toggleMusic(bool value) {
		PlayerPrefs.SetInt("Music On", value ? 1 : 0);
	}
	
	public void toggleSoundFX(bool value) {
		PlayerPrefs.SetInt("Sound FX On", value ? 1 : 0);
	}

	public void changeDifficulty(float value) {
		PlayerPrefs.SetFloat("Difficulty", value);
	}

	public void backToMenu() {
		Application.LoadLevel("MenuScene");
	}

	public void openCredits() {
		Application.LoadLevel("Credits");
	}
}
