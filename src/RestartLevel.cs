/*
 * Button handlers that reload the current scene or leave it. Both reset the global time scale,
 * which panels such as Renascer set to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartLevel : MonoBehaviour
{
    public void TapToRestart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        // timeScale is global and survives the load, so the reloaded scene would stay frozen
        // without this.
        Time.timeScale = 1f;
    }

    public void Sair()
    {
        if(SceneManager.GetActiveScene().name == "StartMenu")
        {
            Debug.Log("Saiu do jogo!");
            Application.Quit();
        }
        else
        {
            // Calls ResetDestroyables, the counterpart of the AddObjectToDestroyables calls made
            // by Target, before returning to the menu.
            FindObjectOfType<ManagerScript>().ResetDestroyables();
            SceneManager.LoadScene("StartMenu");
            Time.timeScale = 1f;
        }
        
    }
}
