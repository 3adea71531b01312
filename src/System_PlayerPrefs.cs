using UnityEngine;

public class System_PlayerPrefs : MonoBehaviour {

	private System_LogicCheck logicCheck;
	private bool gameOver;

	void Start () {
		logicCheck = GetComponent<System_LogicCheck> ();
	}
	
	// When gameover, store highscore
	void Update () {
		// gameOver makes the record write and Save happen once per run, after the first frame
		// where lost is set.
		if (logicCheck.lost && !gameOver) {
			SetHighscore (logicCheck.GetScore());
		}
	}

	// Check Highscore and set new highscore if necessary
	private void SetHighscore(int myScore) {
		gameOver = true;

		// Set variables to save data
		string key = "highscore";

		// If highscore already exists, see if it beats the stored record
		if (PlayerPrefs.HasKey (key) && PlayerPrefs.GetInt (key) <= myScore) {
			// New highscore
			PlayerPrefs.SetInt (key, myScore); // actual setting new highscore, key-value pair
		}

		// Save highscore
		PlayerPrefs.Save ();
	}
}
