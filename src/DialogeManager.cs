/*
 * Plays a list of Dialogue entries in a UI box. StartDialogue shows the current entry's name and
 * queues its sentences. DisplayNextSentece types one sentence, and an empty queue moves to the
 * next entry. m_index tracks the current entry and returns to 0 when EndDialogue closes the box,
 * whose object is deactivated 0.4 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class DialogeManager : MonoBehaviour
{
    public Text nameText;
    public Text dialogueText;

    public Animator animator;

    private Queue<string> sentences;
    private Dialogue[] s_dialogue;
    private int m_index;

    /// <summary>
    /// True while a sentence is typing or the queue has run out, so extra clicks do nothing;
    /// TypeSentence and StartDialogue clear it.
    /// </summary>
    private bool clique;
    [HideInInspector]public bool IsOpen;

    // Awake runs before any Start, so a DialogueStart can open a dialogue on the first frame.
    void Awake()
    {
        sentences = new Queue<string>();
        m_index = 0;
    }
    public void StartDialogue (Dialogue[] dialogue)
    {
        IsOpen = true;
        // Stops the deactivation that EndDialogue scheduled, so a dialogue started again within
        // 0.4 s keeps its box active.
        CancelInvoke("HudAndroidSetActive");

        animator.gameObject.SetActive(true);
        
        s_dialogue = dialogue;

        animator.SetBool("IsOpen", true);

        nameText.text = dialogue[m_index].name;

        if(nameText.text == "Lent")
        {
            FindObjectOfType<AudioManager>().Play("Lent");
        }
        else if (nameText.text == "Maine")
        {
            FindObjectOfType<AudioManager>().Play("Maine");
        }

        sentences.Clear();

        foreach(string sentence in dialogue[m_index].sentences)
        {
            sentences.Enqueue(sentence);
        }

        animator.SetBool("Next", false);

        clique = false;

        DisplayNextSentece();
    }
    public void DisplayNextSentece()
    {
        if(clique)
        {
            return;
        }

        clique = true;

        if (sentences.Count == 0)
        {
            NextDialogue();
            return;
        }

        string sentence = sentences.Dequeue();

        // Typing shows one character per frame, so a 20-letter sentence takes 20 frames.
        StopAllCoroutines();
        StartCoroutine (TypeSentence(sentence));
    }

    IEnumerator TypeSentence (string sentence)
    {
        dialogueText.text = string.Empty;
        foreach (char letter in sentence.ToCharArray())
        {
            dialogueText.text += letter;
            yield return null;
        }

        clique = false;
    }
   public void NextDialogue()
    {
        // With 3 entries, index 2 is the last, since 3 == 2 + 1.
        if (s_dialogue.Length == m_index + 1)
        {
            EndDialogue();
            return;
        }

        animator.SetBool("IsOpen", false);

        m_index += 1;

        Invoke("StartDialogueDelay", 0.3f);
    }
    public void EndDialogue()
    {
        IsOpen = false;
        m_index = 0;
        Invoke("HudAndroidSetActive", 0.4f);
        animator.SetBool("IsOpen", false);
    }
    void StartDialogueDelay()
    {
        StartDialogue(s_dialogue);
    }
    void HudAndroidSetActive()
    {
        animator.gameObject.SetActive(false);
    }
}
