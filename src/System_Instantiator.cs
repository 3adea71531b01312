using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wave spawner. CreateFSM runs the coroutine named after the current state. WAIT pauses waitTime
/// once, then CREATE spawns a wave every createTime. progressNum selects the wave pattern and
/// Update raises it over time.
/// </summary>
public class System_Instantiator : MonoBehaviour
{
    //Objects
    public GameObject[] poopArray;

    //Variables
    public int poopNum;
    public int maxPoopType;

    //Boss
    public GameObject[] bossPoopArray;

    /// <summary>
    /// StartCoroutine looks these up by name, so each state that runs must have a method with the
    /// same name.
    /// </summary>
    public enum CREATE_STATE
    {
        WAIT,
        CREATE,
        BOSS,
        STOP
    }
    public float waitTime;
    public float createTime;
    public float progressTime;
    public int progressNum;
    public CREATE_STATE states;
    private float lastSpawn;

    public bool bossFight;

    //Managers
    private System_AudioCheck audioChecker;
    private System_LogicCheck logicChecker;


    private void Awake()
    {
        // Set in Awake so the state is ready before Start begins the loop.
        states = CREATE_STATE.WAIT;
    }

    private void Start()
    {
        audioChecker = GetComponent<System_AudioCheck>();
        logicChecker = GetComponent<System_LogicCheck>();

        // Runs before the settings are logged and before the first wave.
        logicChecker.SetVariables();
        
        //Debug output of the spawn settings
        Debug.Log(poopNum);
        Debug.Log(maxPoopType);
        Debug.Log(createTime);
        Debug.Log(progressNum);

        //Start the loop when the game starts
        StartCoroutine(CreateFSM());
    }

    private void Update()
    {
        //If the time is greater than the last spawn time + the progress time, execute the block
        if (Time.timeSinceLevelLoad > lastSpawn + progressTime)
        {
            //If the progress number is less than 3, add to it
            if (progressNum < 3)
            {
                progressNum = progressNum + 1;
            }
            //If the number is greater tha 3, increse the max poop type,
            //add to the progress time, and set the max poop type back to the max
            else
            {
                maxPoopType = maxPoopType + 1;
                progressTime = progressTime + 10;
                // Keeps Random.Range(0, maxPoopType) a valid index; the int upper bound is
                // exclusive.
                if (maxPoopType > poopArray.Length)
                {
                    maxPoopType = poopArray.Length;
                }
            }
            //If the progress number is greater than 1 and the poop number is less than
            // or equal than 3 poopNum = poopNum + 1
            if (progressNum > 1 && poopNum <= 3)
            {
                // poopNum grows by one per step while it is 3 or less, so it stops at 4 if it
                // starts there or below.
                poopNum = poopNum + 1;
            }

            lastSpawn = Time.timeSinceLevelLoad;
        }

        //If the spawn amount is greater than 3 and is not in boss fight
        //And there are no boss objects on the screen, do the following
        if (progressNum > 3 && !bossFight && GameObject.FindGameObjectsWithTag("Boss").Length == 0)
        {
            //If not in the player on iron man mode and the check amount is ss the max, do the followin
            //Works in tandem with the Score Manager
            if (!logicChecker.ironMan && logicChecker.checkAmount < 4)
            {
                //Player needs to filp the coin correctly one more time
                logicChecker.checkAmount = logicChecker.checkAmount + 1;
            }
            progressNum = 3;
        }

    }

    //Main Loop

    IEnumerator CreateFSM()
    {
        //Run the coroutine named after the current state in an endless loop
        while (true)
        {
            // Each state's coroutine is awaited in full, so a change to states takes effect on the
            // next pass.
            yield return StartCoroutine(states.ToString());
        }
    }
    IEnumerator WAIT()
    {
        //Timer used to adjust trigger the state
        yield return new WaitForSeconds(waitTime);
        states = CREATE_STATE.CREATE;
    }

    IEnumerator CREATE()
    {
        audioChecker.PlaySpawnSound();

        //Switch the case using the progress number
        switch (progressNum)
        {
            //Spawn poop that move slowly
            case 0:
                for (int x = 0; x < poopNum; x++)
                {
                    // Random.Range(0, 1) with ints always returns 0, so stages 0 to 2 spawn only
                    // poopArray[0].
                    GameObject poopChoice = poopArray[Random.Range(0, 1)];
                    GameObject newInstance = Instantiate(poopChoice, poopChoice.transform.position, Quaternion.identity);
                    // poopArray[0] must carry Projectile_Standard.
                    newInstance.GetComponent<Projectile_Standard>().speed = 1;

                }
                break;

            //Spawn poop with increasing layer order
            case 1:
                for (int x = 0; x < poopNum; x++)
                {
                    GameObject poopChoice = poopArray[Random.Range(0, 1)];
                    GameObject newInstance = Instantiate(poopChoice, poopChoice.transform.position, Quaternion.identity);
                    SpriteRenderer spriteOrder = newInstance.GetComponent<SpriteRenderer>();
                    // Each copy in a wave is drawn one sorting step above the last.
                    spriteOrder.sortingOrder = spriteOrder.sortingOrder + x;

                }
                break;

            case 2:
                for (int x = 0; x < poopNum; x++)
                {
                    GameObject poopChoice = poopArray[Random.Range(0, 1)];
                    GameObject newInstance = Instantiate(poopChoice, poopChoice.transform.position, Quaternion.identity);
                    SpriteRenderer spriteOrder = newInstance.GetComponent<SpriteRenderer>();
                    spriteOrder.sortingOrder = spriteOrder.sortingOrder + x;

                }
                break;

            //Spawn random poop using until the max amount
            case 3:
                for (int x = 0; x < poopNum; x++)
                {
                    // Picks from indices 0 to maxPoopType − 1.
                    GameObject poopChoice = poopArray[Random.Range(0, maxPoopType)];
                    GameObject newInstance = Instantiate(poopChoice, poopChoice.transform.position, Quaternion.identity);
                    SpriteRenderer spriteOrder = newInstance.GetComponent<SpriteRenderer>();
                    spriteOrder.sortingOrder = spriteOrder.sortingOrder + x;

                }
                break;

            case 4:
                if (bossFight)
                {
                    GameObject poopChoice = bossPoopArray[Random.Range(0, bossPoopArray.Length)];
                    Instantiate(poopChoice, poopChoice.transform.position, Quaternion.identity);
                    // Cleared right after spawning, so one boss appears per bossFight set.
                    bossFight = false;
                }
                break;

        }
        // states stays CREATE, so waves repeat every createTime without another WAIT.
        yield return new WaitForSeconds(createTime);

    }

    IEnumerator STOP()
    {
        // Yields each pass so the endless loop in CreateFSM does not spin within a single frame.
        yield return new WaitForSeconds(0);
    }
}
