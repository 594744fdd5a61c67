/*
 * Animated panel. Open activates it and sets the Animator's Open flag. Close clears the flag and
 * deactivates the panel 0.3 s later so the closing animation can play.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenu : MonoBehaviour
{

    Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void Open()
    {
        gameObject.SetActive(true);
        // Cancels a pending deactivation, so reopening right after Close doesn't hide the panel.
        CancelInvoke("Desactive");
        anim.SetBool("Open", true);
    }

    public void Close()
    {
        Invoke("Desactive", 0.3f);
        anim.SetBool("Open", false);
    }

    public void Desactive()
    {
        gameObject.SetActive(false);
    }

    public void SetVolumeMusic(float volume)
    {
        
    }

    public void SetVolumeEffects(float volume)
    {
        
    }
}
