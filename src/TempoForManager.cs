/*
 * Shows the Save.tempo seconds as mm:ss.
 */
using UnityEngine;
using UnityEngine.UI;

public class TempoForManager : MonoBehaviour
{
    public Text text;

    // Start is called before the first frame update
    void Start()
    {
        int time = Save.tempo;
        int seconds = time % 60;
        // Minutes wrap at 60, so 3725 seconds shows "02:05".
        int minute = (time / 60) % 60;

        text.text = minute.ToString("00") + ":" + seconds.ToString("00");
    }
}
