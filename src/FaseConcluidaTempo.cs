using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Time result, shown on a death after the one revive: the run's time since the scene started,
/// kept in Save.tempo when it beats the best. Its buttons are RestartLevel's.
/// </summary>
public class FaseConcluidaTempo : MonoBehaviour
{
    public Text text;

    public void Open()
    {
        gameObject.SetActive(true);
        GetComponent<Animator>().SetBool("Open", true);
        Time.timeScale = 0;

        int time = (int)Time.timeSinceLevelLoad;
        int seconds = time % 60;
        int minute = (time / 60) % 60;
        text.text = minute.ToString("00") + ":" + seconds.ToString("00");

        if (time > Save.tempo)
        {
            Save.tempo = time;
        }
        // Save.tempo is in Save already; the dead run's life stays out of the restart.
        FindObjectOfType<ManagerScript>().SaveGeral();
    }
}
