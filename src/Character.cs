/*
 * Shows a store button as a character card. Its sprite comes from the Resources texture named
 * after the button. Its label shows the price and a coin icon until the stored purchase flag is
 * set, then reads Select, or Selected for the current character.
 */
using UnityEngine;
using UnityEngine.UI;

public class Character : MonoBehaviour {
	private Button character;
	private Text buttonText;
	public Image coin;
	
	//Indexed by character name
	private int[] prices = {0,200,200,200,200,400,400,400,450,450,2500};
		
	void Start () {
		character = gameObject.GetComponent<Button>();
		buttonText = character.GetComponentInChildren<Text>();
		Texture2D characterPic = (Texture2D) Resources.Load("Characters/" + character.name);
		Sprite icon = Sprite.Create(characterPic, 
						 new Rect(0, 0, characterPic.width, characterPic.height), 
	                     new Vector2(0.5f, 0.5f), 800);
		
		gameObject.GetComponent<Image>().sprite = icon;
		coin.enabled = false;
		OnGUI();
	}
	
	void OnGUI() {
		if(PlayerPrefs.GetInt(character.name + "bought") == 0) {
			// The button name doubles as the price index, so a button named 5 reads Buy: 400.
			buttonText.text = "Buy: " + prices[int.Parse(character.name)];
			coin.enabled = true;
		}
		else {
			buttonText.text = "Select";
			coin.enabled = false;
			if(character.name.Equals(PlayerPrefs.GetString("CurrentCharacter"))) {
				buttonText.text += "ed";
			}
		}
	}
	
	public int[] getPrices() { return prices; }
}
