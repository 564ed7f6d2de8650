/*
 * Loads the stored difficulty into this slider, then saves the slider value back on every GUI
 * event.
 */
using UnityEngine;
using UnityEngine.UI;

public class DifficultyRestart : MonoBehaviour {

	private Slider difficulty;
	
	void Start () {
		difficulty = gameObject.GetComponent<Slider>();
		difficulty.value = PlayerPrefs.GetFloat("Difficulty");
	}
	
	void OnGUI () {
		PlayerPrefs.SetFloat("Difficulty", difficulty.value);	
	}	
	
	void Update () {}
}
