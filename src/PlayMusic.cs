/*
 * On start, asks the scene's AudioManager to play each listed name in turn, and ignores any that
 * fail.
 */
using UnityEngine;

public class PlayMusic : MonoBehaviour {

    public string[] names;

	// Use this for initialization
	void Start () {

        foreach(string name in names) {
            try {
                FindObjectOfType<AudioManager>().Play(name);
            } catch { }
        }

	}

}
