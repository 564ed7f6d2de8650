/*
 * Sets this slider to the stored music volume once, at start.
 */
using UnityEngine;

public class MusicSlider : MonoBehaviour {
	
	void Start () {
		var slider = gameObject.GetComponent<UnityEngine.UI.Slider>();
		slider.value = PlayerPrefs.GetFloat("Music Volume");
	}
	
	void Update () {}
}
