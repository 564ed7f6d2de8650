/*
 * Hides its own object on start, so the pause dialog begins closed.
 */
using UnityEngine;

public class PauseDialog : MonoBehaviour {
	
	void Start () {
		gameObject.SetActive(false);
	}
	
	void Update () {
		
	}
}
