/*
 * Keeps a single persistent audio manager that gives each configured Sound its own AudioSource and
 * plays, stops or queries sounds by name.
 */
using UnityEngine;
using UnityEngine.Audio;
using System;

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;
    public AudioMixerGroup mixerMusic;
    public AudioMixerGroup mixerEffects;

    public static AudioManager instance;

    void Awake()
    {
        // The first instance wins; later copies destroy themselves and return before creating any
        // sources, so they never duplicate audio.
        if(instance == null){
            instance = this;
        }else{
            Destroy(gameObject);
            return;
        }
        
        DontDestroyOnLoad(gameObject);

        foreach (Sound s in sounds){
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;

            // Only the sound named Theme goes to the music mixer group; all others go to effects.
            if(s.name == "Theme"){
                s.source.outputAudioMixerGroup = mixerMusic;
            }else{
                s.source.outputAudioMixerGroup = mixerEffects;
            }
        }
    }

	// Start is called before the first frame update
	void Start()
    {
    }

    public void Play(string name){
        // Array.Find returns the first sound with a matching name, so duplicate names shadow later
        // entries.
        Sound s = Array.Find(sounds, sound => sound.name ==  name);
        if(s == null){
            Debug.LogWarning("Sound: " + name + " not found!");
            return;
        }

        s.source.Play();
    }

    public bool Playing(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + name + " not found!");
            // An unknown name is reported as not playing after logging a warning.
            return false;
        }
        return s.source.isPlaying;
    }

    public void Stop(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + name + " not found!");
            return;
        }

        s.source.Stop();
    }
}
