/*
 * Optional pause screen that stops game time if it starts with pause set. Despause restores normal
 * time and destroys the object 0.4 s later.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{

    public bool pause;

    // Use this for initialization
    void Start()
    {
        if (pause)
        {
            Time.timeScale = 0;
        }
    }

    public void Despause()
    {
        Time.timeScale = 1;
        // Invoke runs on scaled time, so timeScale must be 1 first; otherwise Dispose would never
        // fire.
        Invoke("Dispose", 0.4f);
    }

    void Dispose()
    {
        Destroy(gameObject);
    }
}
