/*
 * Runs the round flow for the game scene. A coroutine loop keeps starting whichever of PLAY, LOSE
 * or IDLE matches the current states value, so setting states from Missed or from LOSE switches
 * behaviour on the next pass. Missed moves play into LOSE, which stops the spawner, records the
 * high score and waits until no Poop or Boss objects remain; it then resumes play while lives
 * remain or settles in IDLE. Update refreshes the score and lives text, raises difficulty on a
 * timer and bobs the dog sprites. In ironMan mode the health display is hidden and a loss ends the
 * run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class System_LogicCheck : MonoBehaviour {

	/// <summary>
	/// Selects the challenge mode: it decides which spawner LOSE stops, which high-score key is
	/// written, and sends a finished loss straight to IDLE.
	/// </summary>
	public bool ironMan;

	private int nextStepTime = 70;
	private int score;
	public Text scoreGUI;
	public GameObject returnButton;

	/// <summary>
	/// Lives counter; the display shows checkAmount - 1, so the value 2 set in Start shows 1, and
	/// play resumes after a loss only while it stays above 0.
	/// </summary>
	public int checkAmount;
	/// <summary>
	/// Seconds LOSE waits after the screen is clear before choosing the next state.
	/// </summary>
	public float loseTime;
	public bool lost;
	/// <summary>
	/// Set true once LOSE finds no Poop or Boss objects; System_Smudge reads it to start fading.
	/// </summary>
	public bool screenEmpty;

	public GAME_STATE states;
	public enum GAME_STATE{
		PLAY,
		LOSE,
		IDLE
	}

	private System_AudioCheck audioChecker;
	private System_Instantiator instantiator;
	private System_InstantiatorChal instantiatorChal;

	// Player Prefs
	private string key;
	private string ironKey;
	private string pNum;
	private string cTime;
	private string progNum;
	private string maxType;
	public string androidGameID = "YOUR_GAME_ID";

	public Transform healthBar;
	public Transform health1;
	public Text healthNum;

	public Transform DogHead;
	public Transform DogBody;
	public Transform DogTail;
	/// <summary>
	/// Starting positions and scale are captured in Start so the bobbing in Update swings around
	/// fixed values instead of drifting.
	/// </summary>
	private Vector2 dogHeadOrigin;
	private Vector2 dogBodyOrigin;
	private Vector2 dogTailOrigin;

	public bool isPaused;

	// Initialize
	void Start () {
		// Initalize Unity ADS
		Advertisement.Initialize (androidGameID, true);

		dogHeadOrigin = DogHead.transform.position;
		dogBodyOrigin = DogBody.transform.localScale;
		dogTailOrigin = DogTail.transform.position;

		score = 0;

		audioChecker = GetComponent<System_AudioCheck> ();
		instantiator = GetComponent<System_Instantiator> ();
		instantiatorChal = GetComponent<System_InstantiatorChal> ();

		StartCoroutine (CreateFSM());

		screenEmpty = false;

		// In ironMan mode checkAmount keeps whatever value it had before Start.
		if (!ironMan) {
			healthBar.gameObject.SetActive (true);
			health1.gameObject.SetActive (true);
			healthNum.gameObject.SetActive (true);
			checkAmount = 2;
		} else {
			healthBar.gameObject.SetActive (false);
			health1.gameObject.SetActive (false);
			healthNum.gameObject.SetActive (false);
		}

		isPaused = false;
	}

	// Checks game state
	void Update () {
		DogHeadAnimate (.1f);
		DogBodyAnimate (.025f);
		DogTailAnimate (.5f);

		healthNum.text = (checkAmount - 1).ToString ();

		if (checkAmount < 1) {
			healthNum.gameObject.SetActive (false);
		}
			
		// Every 70 seconds of play since the scene loaded, difficulty rises: at 70s, 140s and so
		// on, nextStepTime moves 70 ahead so each step fires once.
		if (states == GAME_STATE.PLAY  && (Time.timeSinceLevelLoad > nextStepTime)) {
			nextStepTime += 70;

			// Only the normal spawner is made harder; in ironMan mode the step just hides the
			// return button.
			if (!ironMan) {
				audioChecker.PlayVictorySound ();
				instantiator.bossFight = true;
				instantiator.progressNum = 4;
				instantiator.poopNum++;
				instantiator.createTime++;
			}
			returnButton.gameObject.SetActive (false);

		}

		// The return button appears only once a loss has ended the run.
		if (lost && states == GAME_STATE.IDLE) {
			returnButton.gameObject.SetActive (true);
		}

			
		scoreGUI.text = score.ToString();
	}

	// Check if player missed an object
	public void Missed(int num) {
		// A life is lost only when the miss happens during PLAY; more misses while LOSE is
		// clearing change the state but cost nothing.
		if (states == GAME_STATE.PLAY) { 
			checkAmount--;
		}
		states = GAME_STATE.LOSE;
	}

	// Check if player collected an object
	public void Score(int num) {
		score += num;
	}

	// Get current score
	public int GetScore(){
		return score;
	}

	/// <summary>
	/// StartCoroutine with a string runs the method of that name, so each enum member needs a
	/// coroutine named exactly like it; each state yields once and returns, so the state is read
	/// again about every frame.
	/// </summary>
	IEnumerator CreateFSM(){
		while (true){
			yield return StartCoroutine(states.ToString());
		}
	}

	IEnumerator PLAY() {
		lost = false;
		screenEmpty = false;
		yield return new WaitForSeconds(0f);
	}

	/// <summary>
	/// Runs again on every pass of the loop until it changes states, so the spawner stop and
	/// SetHighscore repeat each frame while objects are still being cleared.
	/// </summary>
	IEnumerator LOSE() {
		lost = true;
		print("fail"); //debugging

		if (!ironMan) {
			instantiator.states = System_Instantiator.CREATE_STATE.STOP;
		} else {
			instantiatorChal.states = System_InstantiatorChal.CREATE_STATE.STOP;
		}

		SetHighscore (score);

		// Check if screen is empty of all objects
		if (GameObject.FindGameObjectsWithTag ("Poop").Length + GameObject.FindGameObjectsWithTag ("Boss").Length != 0) { 
			screenEmpty = false;
			print("still cleaning..."); //debugging
			yield return new WaitForSeconds(0);
		} else {
			screenEmpty = true;
			print("cleaned"); //debugging
			yield return new WaitForSeconds(loseTime);
			if (ironMan) {
				states = GAME_STATE.IDLE;
				instantiatorChal.states = System_InstantiatorChal.CREATE_STATE.STOP;
			} else {
				if (checkAmount > 0) {
					states = GAME_STATE.PLAY;
					instantiator.states = System_Instantiator.CREATE_STATE.CREATE;
				} else {
					states = GAME_STATE.IDLE;
					instantiator.states = System_Instantiator.CREATE_STATE.STOP;
				}
			}
		}
	}

	IEnumerator IDLE () {
		yield return new WaitForSeconds(0);
	}

	// Initialize player prefs
	public void SetVariables() {
		key = "highscore";
		ironKey = "ironHighscore";
		pNum = "poop number";
		maxType = "max type";
		cTime = "create time";
		progNum = "progress";

		if (!PlayerPrefs.HasKey (key)) {
			PlayerPrefs.SetInt (key, 0);
		}
		if (!PlayerPrefs.HasKey (ironKey)) {
			PlayerPrefs.SetInt (ironKey, 0);
		}
		if (!PlayerPrefs.HasKey (pNum)) {
			PlayerPrefs.SetInt (pNum, 2);
		}
		if (!PlayerPrefs.HasKey (maxType)) {
			PlayerPrefs.SetInt (maxType, 1);
		}
		if (!PlayerPrefs.HasKey (cTime)) {
			PlayerPrefs.SetFloat (cTime, 3f); // default 3f
		}
		if (!PlayerPrefs.HasKey (progNum)) {
			PlayerPrefs.SetInt (progNum, 0);
		}
	}

	// Check Highscore and set new highscore if necessary
	private void SetHighscore(int myScore) {
		// A score equal to the record also rewrites it; nothing is written if the key was never
		// created.
		if (!ironMan) {
			// If highscore already exists, see if it beats the stored record
			if (PlayerPrefs.HasKey (key) && PlayerPrefs.GetInt (key) <= myScore) {
				// New highscore
				PlayerPrefs.SetInt (key, myScore);
			}
		} else if (ironMan) {
			if (PlayerPrefs.HasKey (ironKey) && PlayerPrefs.GetInt (ironKey) <= myScore) {
				// New highscore
				PlayerPrefs.SetInt (ironKey, myScore);
			}
		}
	}

	// Animations for GUI dog
	private void DogHeadAnimate (float floatStrength) {
		// The head rises and falls by up to 0.1 units around its start height, following the sine
		// of game time.
		DogHead.transform.position = new Vector2 (DogHead.transform.position.x, 
			dogHeadOrigin.y + (Mathf.Sin (Time.time) * floatStrength));
	}

	private void DogBodyAnimate(float floatStrength) {
		DogBody.transform.localScale = new Vector2 (dogBodyOrigin.x + (Mathf.Sin (Time.time) * floatStrength),
			DogBody.transform.localScale.y);
	}

	/// <summary>
	/// Rotate adds to the current angle each frame, so the tail swings back and forth by the summed
	/// sine; it is held still while the pause menu is open.
	/// </summary>
	private void DogTailAnimate(float floatStrength) {
		if (!isPaused) {
			DogTail.transform.Rotate (0, 0, Mathf.Sin (Time.time) * floatStrength, Space.Self);
		}
	}
}
