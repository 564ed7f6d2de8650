using UnityEngine;
using UnityEngine.SocialPlatforms;

public class UIManagerScript : MonoBehaviour {
	// A game that ended or was left while paused leaves time frozen, which would keep the music paused.
	void Start () {
		Time.timeScale = 1;
	}

	/// <summary>
	/// On the main menu Escape quits. The other scenes use Escape to return here.
	/// </summary>
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) Application.Quit();
	}
	public void StartGame() {
		Application.LoadLevel("FreeFall");
	}
	
	public void ShowSettings() {
		Application.LoadLevel("Settings");
	}
	
	public void ShowInstructions() {
		Application.LoadLevel("Instructions");
	}

	public void ShowStore() {
		Application.LoadLevel("Store");
	}
}
