/*
 * Starts this toggle on only if the stored Sound FX On flag is 1.
 */
using UnityEngine;

public class ToggleSoundFx : MonoBehaviour {
	
	void Start () {
		var toggle = gameObject.GetComponent<UnityEngine.UI.Toggle>();
		toggle.isOn = PlayerPrefs.GetInt("Sound FX On") == 1 ? true : false;
	}
	
	void Update () {}
}
