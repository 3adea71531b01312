using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Challenge selector with nine states, 0 to 8. Each state has a title and a pattern of seven
/// icons, full for in play and faded for out. The choice is stored as "Poop0".."Poop6" (1 in, 0
/// out), plus the count of full icons and the state number.
/// </summary>
public class Menu_Challenge : MonoBehaviour
{
    //Objects
    public Transform poop0;
    public Transform poop1;
    public Transform poop2;
    public Transform poop3;
    public Transform poop4;
    public Transform poop5;
    public Transform poop6;

    public Transform title;

    public string name0;
    public string name1;
    public string name2;
    public string name3;
    public string name4;
    public string name5;
    public string name6;
    public string name7;
    public string name8;
    //Variables

    //Start on state
    public int challengeNum;
    public int poopAmnt;
    private Color fadeColor;
    private Color fullColor;

    private string key = "poopNumChal";
    private string stateKey = "stateNumChal";

    private void Start()
    {
        // Reopens on the last challenge started. A missing key reads as 0. MainMenu resets it to
        // 0.
        challengeNum = PlayerPrefs.GetInt(stateKey);
        GameStates(challengeNum);
    }

    private void Update()
    {

    }

    //Sets the poop visual depending on the state
    private void SetFade(Transform target, int poopNum)
    {
        // Only alpha changes; the Image keeps its own RGB.
        fadeColor = target.GetComponent<Image>().color;
        fadeColor.a = 0.5f;
        target.GetComponent<Image>().color = fadeColor;
        //Store the poop value
        PlayerPrefs.SetInt("Poop" + poopNum, 0);
    }

    private void SetFull(Transform target, int poopNum)
    {
        fullColor = target.GetComponent<Image>().color;
        fullColor.a = 1f;
        target.GetComponent<Image>().color = fullColor;
        PlayerPrefs.SetInt("Poop" + poopNum, 1);
        //Count the active poop, up to the max of 7
        if (poopAmnt < 7)
        {
            // Capped at 7, the number of icons.
            poopAmnt = poopAmnt + 1;
        }

    }

    //Check for which state should be occuring
    public void CycleLeft()
    {
        //If the state is greater than 0, increment down
        if (challengeNum > 0)
        {
            challengeNum = challengeNum - 1;
        }
        //If the state is 0, loop around and set the state to the max (8) state
        else if (challengeNum <= 0)
        {
            challengeNum = 8;
        }

        // GameStates rewrites all seven Poop keys, so the stored flags always match the icons
        // shown.
        GameStates(challengeNum);
    }

    public void CycleRight()
    {
        //If the state is below the max state (8), increment up
        if (challengeNum < 8)
        {
            challengeNum = challengeNum + 1;
        }
        //If the state is the max state, loop around and set the state to 0, default state
        else if (challengeNum >= 8)
        {
            challengeNum = 0;
        }
        GameStates(challengeNum);
    }
    //Update the titlebox name
    public void UpdateTitle(string titleName)
    {
        title.GetComponent<Text>().text = titleName;
    }

    //Actally play the game
    public void StartGame()
    {
        //Ouput the value of poopAmnt to poopNumChal
        PlayerPrefs.SetInt(key, poopAmnt);
        // Stored so returning to this menu shows the same challenge.
        PlayerPrefs.SetInt(stateKey, challengeNum);
        //Final check to ensure the values are correct
        ShowPrefs();
        // Scene 5 starts only after the values above are written.
        SceneManager.LoadScene(5);

    }

    public void MainMenu()
    {
        SceneManager.LoadScene(0);
        // LoadScene finishes at the end of the frame, so this reset still runs.
        PlayerPrefs.SetInt(stateKey, 0);
    }

    //Checks the state number, then sets the title and the poop for that state
    public void GameStates(int stateNum)
    {
        //Refresh the value of poopAmnt every time this is called
        poopAmnt = 0;

        // Every case sets all seven icons once, so poopAmnt equals the full count: 2 for state 0,
        // 3 for state 7, 7 for state 8. A number outside 0..8 matches no case, which leaves the
        // old icons and title and poopAmnt at 0.
        switch (stateNum)
        {
            case 0:
                UpdateTitle(name0);
                SetFull(poop0, 0);
                SetFull(poop1, 1);

                SetFade(poop2, 2);

                SetFade(poop3, 3);
                SetFade(poop4, 4);
                SetFade(poop5, 5);
                SetFade(poop6, 6);


                break;
            case 1:
                UpdateTitle(name1);
                SetFade(poop0, 0);
                SetFade(poop1, 1);

                SetFull(poop2, 2);

                SetFade(poop3, 3);
                SetFade(poop4, 4);
                SetFade(poop5, 5);
                SetFade(poop6, 6);

                break;
            case 2:
                UpdateTitle(name2);
                SetFull(poop0, 0);

                SetFade(poop1, 1);

                SetFade(poop2, 2);
                SetFull(poop3, 3);

                SetFade(poop4, 4);
                SetFade(poop5, 5);
                SetFade(poop6, 6);

                break;
            case 3:
                UpdateTitle(name3);

                SetFade(poop0, 0);
                SetFull(poop1, 1);

                SetFade(poop2, 2);

                SetFade(poop3, 3);
                SetFull(poop4, 4);

                SetFade(poop5, 5);
                SetFade(poop6, 6);

                break;
            case 4:
                UpdateTitle(name4);
                SetFade(poop0, 0);

                SetFade(poop1, 1);

                SetFull(poop2, 2);

                SetFade(poop3, 3);

                SetFade(poop4, 4);
                SetFull(poop5, 5);

                SetFade(poop6, 6);

                break;
            case 5:
                UpdateTitle(name5);
                SetFade(poop0, 0);

                SetFade(poop1, 1);
                SetFade(poop2, 2);
                SetFade(poop3, 3);
                SetFade(poop4, 4);
                SetFade(poop5, 5);
                SetFull(poop6, 6);

                break;
            case 6:
                UpdateTitle(name6);
                SetFull(poop0, 0);
                SetFull(poop1, 1);
                SetFull(poop2, 2);

                SetFade(poop3, 3);
                SetFade(poop4, 4);
                SetFade(poop5, 5);
                SetFade(poop6, 6);

                break;
            case 7:
                UpdateTitle(name7);
                SetFade(poop0, 0);
                SetFade(poop1, 1);
                SetFade(poop2, 2);


                SetFull(poop3, 3);
                SetFull(poop4, 4);
                SetFull(poop5, 5);

                SetFade(poop6, 6);

                break;
            case 8:
                UpdateTitle(name8);
                SetFull(poop0, 0);
                SetFull(poop1, 1);
                SetFull(poop2, 2);
                SetFull(poop3, 3);
                SetFull(poop4, 4);
                SetFull(poop5, 5);
                SetFull(poop6, 6);

                break;

        }
    }

    /// <summary>
    /// Logs the seven flags and the count that were just saved.
    /// </summary>
    private void ShowPrefs()
    {
        for (int x = 0; x < 7; x++)
        {
            Debug.Log(PlayerPrefs.GetInt("Poop" + x));
        }
        Debug.Log(PlayerPrefs.GetInt(key));
    }

}
