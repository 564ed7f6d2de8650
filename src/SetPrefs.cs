/*
 * Sets the stored coin total to 2000 whenever its object starts.
 */
using UnityEngine;

public class SetPrefs : MonoBehaviour {
	
	void Start () {
		PlayerPrefs.SetInt("Coins", 2000);
		Debug.Log("PlayerPrefs Edited");
	}
	
	void Update () {}
}
