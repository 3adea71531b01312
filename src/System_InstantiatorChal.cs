/*
 * Spawns waves of randomly chosen projectile prefabs on a timer and makes the waves harder over
 * time. Start fills poopArray with the options unlocked in PlayerPrefs, prepares the sibling audio
 * and logic components, and starts a loop that runs the coroutine named after the current
 * CREATE_STATE. Update raises progressNum and poopNum, and the next wave reads them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class System_InstantiatorChal : MonoBehaviour {

	public List<GameObject> poopArray;
	public int poopNum;
	public int maxPoopType;
	public GameObject[] poopOptions;
	public float waitTime;
	public float createTime;
	public float progressTime;
	public int progressNum;
	private float lastSpawn;
	public CREATE_STATE states;
	private System_AudioCheck audioChecker;

	private System_LogicCheck logicChecker;

	void Awake()
	{
		states = CREATE_STATE.WAIT;
	}

	void Start () {
		AddProjectiles();
		// Random.Range with ints excludes the upper bound, so this count reaches every unlocked
		// entry; at least one type must be unlocked before CREATE runs.
		maxPoopType = poopArray.Count;
		audioChecker = GetComponent<System_AudioCheck>();
		logicChecker = GetComponent<System_LogicCheck>();
		logicChecker.SetVariables();
		Debug.Log (poopNum);
		Debug.Log (maxPoopType);
		Debug.Log (createTime);
		Debug.Log (progressNum);
		
		StartCoroutine(CreateFSM());

	}

	void Update(){
		// Each tick raises progressNum until it reaches 2, then adds 10 seconds to the interval.
		// From 0: the first tick gives 1, the second gives 2 plus one more poopNum, and the third
		// adds 10 to progressTime plus another poopNum.
		if (Time.timeSinceLevelLoad > lastSpawn + progressTime) {
			if(progressNum < 2){
				progressNum++;
			}
			else{
				progressTime += 10;
			}
			if(progressNum > 1){
				poopNum++;
			}
			lastSpawn = Time.timeSinceLevelLoad;
		}
	}

	IEnumerator CreateFSM() {
        while(true) {
            // The state name must match a coroutine method here, and the loop waits for that
            // coroutine to finish before starting the next.
            yield return StartCoroutine(states.ToString());
        }
    }

	IEnumerator WAIT(){
		yield return new WaitForSeconds(waitTime);
		// CREATE never changes the state, so waves repeat every createTime from here on.
		states = CREATE_STATE.CREATE;
	}

	IEnumerator CREATE(){

		audioChecker.PlaySpawnSound();

		switch(progressNum){
			case 0: 
			for( int i = 0; i < poopNum; i++){

			GameObject poopChoice = poopArray[Random.Range(0, maxPoopType)];
			GameObject poops = Instantiate(poopChoice, poopChoice.transform.position, Quaternion.identity);
			SpriteRenderer poopLayer = poops.GetComponent<SpriteRenderer>();
			// Adding i draws later copies in a wave above earlier ones.
			poopLayer.sortingOrder = poopLayer.sortingOrder + i;
				}

			break;


			case 1: 
			for( int i = 0; i < poopNum; i++){

			GameObject poopChoice = poopArray[Random.Range(0, maxPoopType)];
			GameObject poops = Instantiate(poopChoice, poopChoice.transform.position, Quaternion.identity);
			SpriteRenderer poopLayer = poops.GetComponent<SpriteRenderer>();
			poopLayer.sortingOrder = poopLayer.sortingOrder + i;
				}

			break;


			case 2: 
			for( int i = 0; i < poopNum; i++){

			GameObject poopChoice = poopArray[Random.Range(0, maxPoopType)];
			GameObject poops = Instantiate(poopChoice, poopChoice.transform.position, Quaternion.identity);
			SpriteRenderer poopLayer = poops.GetComponent<SpriteRenderer>();
			poopLayer.sortingOrder = poopLayer.sortingOrder + i;
				}

			break;
		}

		yield return new WaitForSeconds(createTime);
	}

	IEnumerator STOP(){
		yield return new WaitForSeconds(0);
	}

	void AddProjectiles()
	{
		// Keys Poop0 to Poop6 map one to one onto poopOptions, so that array needs seven entries.
		for(int i = 0; i < 7; i++) {
			if(PlayerPrefs.GetInt("Poop" + i)==1)
				poopArray.Add(poopOptions[i]);
		}
	}

	public enum CREATE_STATE{

		WAIT,
		CREATE,
		BOSS,
		STOP,
	}
}
