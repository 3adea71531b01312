/*
 * Runs the title screen: it makes sure both stored best scores exist, shows them, and sends each
 * button to a scene by build index. Update reads the GUIOn flag every frame and forces the buttons
 * and score boxes on or off, so each handler only clears the flag and shows a loading panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    //Varibales
    public int highscore;
    public int ironHighscore;
    public string[] selStrings;
    public bool GUIOn;

    public Transform scoreBox;
    public Transform ironScoreBox;
    public Transform loading_main;
    public Transform loading_ironMan;
    public Transform mainButton;
    public Transform ironManButton;
    public Transform howToButton;
    public Transform creditButton;
    public Transform quitButton;



    private string key = "highscore";
    private string ironKey = "ironHighscore";

    private void Start()
    {
        // A missing key is written as 0 first, so on a first launch both boxes show 0 instead of
        // reading an absent value.
        if(!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, 0);
        }

        if (!PlayerPrefs.HasKey(ironKey))
        {
            PlayerPrefs.SetInt(ironKey, 0);
        }

        highscore = PlayerPrefs.GetInt(key);
        ironHighscore = PlayerPrefs.GetInt(ironKey);


        scoreBox.GetComponent<Text>().text = highscore.ToString();
        ironScoreBox.GetComponent<Text>().text = ironHighscore.ToString();



        // Start sets the same visibility Update would, so the first frame already matches the menu
        // state.
        scoreBox.gameObject.SetActive(true);
        ironScoreBox.gameObject.SetActive(true);
        mainButton.gameObject.SetActive(true);
        ironManButton.gameObject.SetActive(true);
        howToButton.gameObject.SetActive(true);
        creditButton.gameObject.SetActive(true);
        quitButton.gameObject.SetActive(true);


        loading_main.gameObject.SetActive(false);
        loading_ironMan.gameObject.SetActive(false);


        GUIOn = true;
    }

    private void Update()
    {

        // When true, this branch also hides both loading panels every frame. When false it leaves
        // them alone, so the panel a handler has just turned on stays visible.
        if(GUIOn)
        {
            scoreBox.gameObject.SetActive(true);
            ironScoreBox.gameObject.SetActive(true);
            mainButton.gameObject.SetActive(true);
            ironManButton.gameObject.SetActive(true);
            howToButton.gameObject.SetActive(true);
            creditButton.gameObject.SetActive(true);
            quitButton.gameObject.SetActive(true);

            loading_main.gameObject.SetActive(false);
            loading_ironMan.gameObject.SetActive(false);
        }
        else
        {
            scoreBox.gameObject.SetActive(false);
            ironScoreBox.gameObject.SetActive(false);
            mainButton.gameObject.SetActive(false);
            ironManButton.gameObject.SetActive(false);
            howToButton.gameObject.SetActive(false);
            creditButton.gameObject.SetActive(false);
            quitButton.gameObject.SetActive(false);

        }
    }

    public void PlayGame()
    {
        GUIOn = false;
        loading_main.gameObject.SetActive(true);
        // Handlers load by build index: 1 here, 2 for IronMan, 3 for Credits and 4 for HowTo.
        // These must match the scene order in the build settings.
        SceneManager.LoadScene(1);
    }

    public void IronMan ()
    {
        GUIOn = false;
        loading_ironMan.gameObject.SetActive(true);
        SceneManager.LoadScene(2);
    }
    public void HowTo ()
    {
        GUIOn = false;
        loading_main.gameObject.SetActive(true);
        SceneManager.LoadScene(4);
    }

    public void Credits()
    {
        GUIOn = false;
        loading_main.gameObject.SetActive(true);
        SceneManager.LoadScene(3);
    }

    public void Quit()
    {
        GUIOn = false;
        // Clearing GUIOn hides the menu on the next Update. Application.Quit does nothing in the
        // editor.
        Application.Quit();
    }
}
