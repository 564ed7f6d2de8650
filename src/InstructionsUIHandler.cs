/*
 * Escape or the back button returns from the instructions to the menu scene.
 */
using UnityEngine;

public class InstructionsUIHandler : MonoBehaviour {
	public void goBack() {
		Application.LoadLevel("MenuScene");
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) Application.LoadLevel("MenuScene");
	}
}
