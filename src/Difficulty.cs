/*
 * Sets this object's slider to the stored difficulty once, at start.
 */
using UnityEngine;

public class Difficulty : MonoBehaviour {
	
	void Start () {
		var slider = gameObject.GetComponent<UnityEngine.UI.Slider>();
		slider.value = PlayerPrefs.GetFloat("Difficulty");
	}
	
	void Update () {}
}
