/*
 * Holds a Dialogue list and passes it to the scene's DialogeManager when TriggerDialogue is
 * called.
 */
using UnityEngine.UI;
using UnityEngine;

public class DialogueTrigger : MonoBehaviour
{
    public Dialogue[] dialogue;

    public void TriggerDialogue()
    {
        FindObjectOfType<DialogeManager>().StartDialogue(dialogue);
    }
}
