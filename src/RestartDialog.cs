/*
 * Fills the end-of-run dialog. Start finds its text children by object name. updateText shows the
 * score, stores it as the high score when beaten, and adds the coins earned to the stored total.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestartDialog : MonoBehaviour {

	private Text score;
	private Text highScore;
	private Text newHighScore;
	private Text totalCoins;
	private Text coinsAdded;
	
	void Start () {
		Transform[] textFields = gameObject.transform.GetComponentsInChildren<Transform>();
		foreach(Transform textField in textFields)
		{
			Text textComp = textField.gameObject.GetComponent<Text>();
			// Children not named exactly as below are skipped, and updateText needs all five of
			// these fields found here.
			if(textField.gameObject.name == "Score") score = textComp;
			if(textField.gameObject.name == "High Score") highScore = textComp;
			if(textField.gameObject.name == "New High Score") newHighScore = textComp;
			if(textField.gameObject.name == "Coins Added") coinsAdded = textComp;
			if(textField.gameObject.name == "Total Coins") totalCoins = textComp;
		}
	}
	
	void Update () {
		
	}
	
	public void updateText(int curScore) {
		newHighScore.text = string.Empty;
		score.text = "Score: " + curScore;
		int beatScore = PlayerPrefs.GetInt("High Score");
		if(curScore > beatScore) {
			beatScore = curScore;
			PlayerPrefs.SetInt("High Score", curScore);
			newHighScore.text = "New High Score!";
		}
		highScore.text = "High Score: " + beatScore;
		
		// One coin for each full 75 points, rounded down, so a score of 1320 earns 17.
		int coinsToAdd = curScore / 75;
		coinsAdded.text = "+ " + coinsToAdd;
		PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + coinsToAdd);
		totalCoins.text = "Total: " + PlayerPrefs.GetInt("Coins");
	}
}
