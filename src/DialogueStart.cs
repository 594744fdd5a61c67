using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts its own DialogueTrigger's dialogue once on scene start; needs that component on the same
/// object.
/// </summary>
public class DialogueStart : MonoBehaviour
{
    private DialogueTrigger dialogue;
    // Start is called before the first frame update
    void Start()
    {
        dialogue = GetComponent<DialogueTrigger>();
        FindObjectOfType<DialogeManager>().StartDialogue(dialogue.dialogue);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
