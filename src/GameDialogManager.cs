/*
 * Buttons for the game scene: restart reloads this scene, exit loads the menu, and pause and
 * resume show or hide the dialog while freezing or restoring time.
 */
using UnityEngine;

public class GameDialogManager : MonoBehaviour {
	public GameObject pauseDialog;
	
	public void RestartGame() {
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void ExitToMenu() {
		Application.LoadLevel("MenuScene");
	}
	
	public void PauseGame() {
		pauseDialog.SetActive(true);
		Time.timeScale = 0.0F;
	}
	
	public void Resume(){
		pauseDialog.SetActive(false);
		Time.timeScale = 1.0F;
	}
}
