/*
 * Sets this slider to the stored sound effects volume once, at start.
 */
using UnityEngine;

public class SoundFXSlider : MonoBehaviour {
	
	void Start () {
		var slider = gameObject.GetComponent<UnityEngine.UI.Slider>();
		slider.value = PlayerPrefs.GetFloat("Sound FX Volume");
	}
	
	void Update () {}
}
