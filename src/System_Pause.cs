/*
 * Drives the pause menu: Pause and Resume only flip isPaused, and Update applies it each frame by
 * swapping button visibility, copying the flag to System_LogicCheck and setting Time.timeScale to
 * 0 or 1. While the round is in LOSE or IDLE every pause control is hidden, so the game cannot be
 * paused then.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class System_Pause : MonoBehaviour {
	
	public bool isPaused;

	public Transform pauseButton;
	public Transform resumeButton;
	public Transform mainMenuButton;
	public Transform splat;
	public Transform loading;

	public GUISkin pauseSkin;

	private System_LogicCheck logicCheck;

	void Start () {
		logicCheck = GetComponent<System_LogicCheck> ();
		loading.gameObject.SetActive (false);
	}

	// Checks isPaused
	void Update () {
		if (isPaused) {
			logicCheck.isPaused = true;
			pauseButton.gameObject.SetActive (false);
			resumeButton.gameObject.SetActive (true);
			mainMenuButton.gameObject.SetActive (true);
			splat.gameObject.SetActive (true);
			Time.timeScale = 0;
		} else {
			logicCheck.isPaused = false;
			pauseButton.gameObject.SetActive (true);
			resumeButton.gameObject.SetActive (false);
			mainMenuButton.gameObject.SetActive (false);
			splat.gameObject.SetActive (false);
			Time.timeScale = 1;
			if (logicCheck.states == System_LogicCheck.GAME_STATE.LOSE ||
			    logicCheck.states == System_LogicCheck.GAME_STATE.IDLE) {
					pauseButton.gameObject.SetActive (false);
					resumeButton.gameObject.SetActive (false);
					mainMenuButton.gameObject.SetActive (false);
					splat.gameObject.SetActive (false);
			}
		}
	}

	// Pause given
	public void Pause () {
		isPaused = true;
	}

	// Main Menu Button clicked in the game scene
	public void MainMenu() {
		// Clears the pause flag and shows the loading indicator before loading scene 2 for ironMan
		// runs or scene 0 otherwise.
		isPaused = false;
		resumeButton.gameObject.SetActive (false);
		mainMenuButton.gameObject.SetActive (false);
		splat.gameObject.SetActive (false);
		loading.gameObject.SetActive (true);
		if(logicCheck.ironMan){
			SceneManager.LoadScene(2);
		}else{
			SceneManager.LoadScene(0);
		}
	}

	// Pause is no more
	public void Resume () {
		isPaused = false;
	}

}
