/*
 * Handles store button clicks. An unowned character is bought only when the stored coins cover its
 * price, taken from that button's Character price table at the button name's index. An owned
 * character becomes the current one.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreUIHandler : MonoBehaviour {
	private Button character;

	void Start () {}
	void Update () {}
	
	public void GoBack() {
		Application.LoadLevel("MenuScene");
	}
	
	public void characterClicked(Button UIButton) {
		character = UIButton;
		if(PlayerPrefs.GetInt(character.name + "bought") == 0) {
			buyCharacter(character.name);
		}
		else {
			selectCharacter(character.name);
		}
	}
	
	private void buyCharacter(string buy) {
		Character charComp = character.GetComponent<Character>();
		int price = charComp.getPrices()[int.Parse(buy)];
		if(price <= PlayerPrefs.GetInt("Coins")) {
			PlayerPrefs.SetInt(buy + "bought", 1);
			PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - price);
		}
	}
	
	private void selectCharacter(string select) {
		PlayerPrefs.SetString("CurrentCharacter", select);
	}
}
