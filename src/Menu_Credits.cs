/*
 * Hides the loading panel on entry. The return button hides itself, shows that panel and loads
 * scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu_Credits : MonoBehaviour
{
    public Transform loading;
    public Transform mainMenuButton;

    private void Start()
    {
        loading.gameObject.SetActive(false);
    }

    private void Update()
    {

    }

    public void MainMenu()
    {
        mainMenuButton.gameObject.SetActive(false);
        loading.gameObject.SetActive(true);
        SceneManager.LoadScene(0);
    }
}
