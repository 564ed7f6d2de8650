/*
 * Shows the stored coin total in this object's Text and refreshes it on every GUI event.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class CoinDisplayUpdater : MonoBehaviour {
	void Start() { setText(); }
	void Update() {}
	void OnGUI() { setText(); }
	private void setText(){	GetComponent<Text>().text = PlayerPrefs.GetInt("Coins").ToString(); }
}
