/*
 * Escape or the back button returns to the menu scene, and openLink opens a web page.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsUIHandler : MonoBehaviour {
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) Application.LoadLevel("MenuScene");
	}
	public void openLink() {
		Application.OpenURL("http://waterflame.newgrounds.com/");
	}
	public void back() {
		Application.LoadLevel("MenuScene");
	}
}
