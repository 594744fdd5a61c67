/*
 * Menu button handlers that either load the first level scene by name or exit the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void PlayGame ()
    {
        SceneManager.LoadScene("Fase 1");
    }

    void Update ()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
        }
    }

    public void QuitGame ()
    {
        Debug.Log("Saiu do jogo!");

        // Inside the Unity editor this call is ignored, so only the log line appears there.
        Application.Quit();
    }
}
