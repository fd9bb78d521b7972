/*
 * Menu button handlers: load the Stage scene, swap the main canvas for the options canvas, or quit
 * the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Buttons : MonoBehaviour
{

    public GameObject mainCanvas;
    public Canvas optionCanvas;

	 public void StartGame()
    {
        SceneManager.LoadScene("Stage");
    }

    public void Option()
    {
        mainCanvas.SetActive(false);
        optionCanvas.gameObject.SetActive(true);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
