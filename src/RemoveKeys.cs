/*
 * Deletes every stored preference when its object starts.
 */
using UnityEngine;

public class RemoveKeys : MonoBehaviour {
	
	void Start () {
		PlayerPrefs.DeleteAll();
	}
	
	void Update () {}
}
