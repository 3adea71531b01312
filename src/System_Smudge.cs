/*
 * Shows a smudge sprite while a round is lost: Update maps System_LogicCheck's state to WAIT,
 * VISIBLE or FADEOUT each frame, and a coroutine loop runs the method matching that name. Alpha is
 * 0 outside LOSE, 1 while objects remain, and falls once the screen is empty.
 */
using UnityEngine;
using System.Collections;

public class System_Smudge : MonoBehaviour {

	public float fadeTime;

	private System_LogicCheck systemLogic;
	private SpriteRenderer sRend;
	private Color defaultColor;

	public SMUDGE_STATE states;
	public enum SMUDGE_STATE{
		WAIT,
		VISIBLE,
		FADEOUT
	}

	void Start () {
		// Find logic controller
		systemLogic = GetComponentInParent <System_LogicCheck> ();
		sRend = GetComponent<SpriteRenderer> ();
		defaultColor = sRend.material.color;
		states = SMUDGE_STATE.WAIT;
		StartCoroutine (CreateFSM());
	}


	// Logic control
	void Update () {
		if (systemLogic.states == System_LogicCheck.GAME_STATE.LOSE) {
			if (systemLogic.screenEmpty) {
				// fade out
				states = SMUDGE_STATE.FADEOUT;
			} else {
				// stay visible
				states = SMUDGE_STATE.VISIBLE;
			}
		} else {
			// stay invisible
			states = SMUDGE_STATE.WAIT;
		}
	}

	IEnumerator CreateFSM () {
		while (true) {
			yield return StartCoroutine (states.ToString());
		}
	}
	IEnumerator WAIT() {
		// Set invisible
		defaultColor.a = 0;
		sRend.material.color = defaultColor;
		yield return new WaitForSeconds (0);
	}

	IEnumerator VISIBLE() {
		// Set visible
		FadeIn();
		yield return new WaitForSeconds (0);
	}

	IEnumerator FADEOUT() {
		// Set invisible
		FadeOut();
		yield return new WaitForSeconds (0);
	}

	// Fade smudge in and out
	private void FadeIn () {
		defaultColor.a = 1;
		sRend.material.color = defaultColor;
	}

	private void FadeOut () {
		// Subtracts frame time from alpha every frame, so a fade that starts at 1 reaches 0 after
		// about one second of game time.
		defaultColor.a -= Time.deltaTime;
		sRend.material.color = defaultColor;
	}
}
