/*
 * Settings screen: its sliders write music and effect volume into each AudioMixer's exposed
 * "Volume" parameter, and sensitivity into Save.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SettingsMenu : MonoBehaviour
{
    public AudioMixer mixerMusic;
    public AudioMixer mixerEffect;
    public Slider sensitivity;

    void Start()
    {
        // Loads the stored sensitivity into the slider so the screen opens showing the saved
        // value.
        sensitivity.value = Save.sensitivity;


    }

    public void SetVolumeMusic(float volume)
    {
        mixerMusic.SetFloat("Volume" , volume);
    }

    public void SetVolumeEffect(float volume)
    {
        mixerEffect.SetFloat("Volume" , volume);
    }

    public void SetSensitivity(float valor)
    {
        Save.sensitivity = valor;
    }

    
}
