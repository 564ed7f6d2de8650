/*
 * Starts this toggle on only if the stored Music On flag is 1.
 */
using UnityEngine;

public class ToggleMusic : MonoBehaviour {
	
	void Start () {
	 	var toggle = gameObject.GetComponent<UnityEngine.UI.Toggle>();
		toggle.isOn = PlayerPrefs.GetInt("Music On") == 1 ? true : false;
	}
	
	void Update () {}
}
