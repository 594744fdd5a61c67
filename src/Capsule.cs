/*
 * Plays the capsule sound on the first trigger entry by anything, and ignores later entries.
 */
using UnityEngine;

public class Capsule : MonoBehaviour
{
    bool effect;
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (effect == false)
        {
            effect = true;
            FindObjectOfType<AudioManager>().Play("Capsule");
        }
    }
}
