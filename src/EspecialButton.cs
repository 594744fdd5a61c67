/*
 * Hides the shield and this button at start; once the button is shown, holding Fire3 or clicking
 * turns the shield on, plays the Close animation and hides the button a second later.
 */
using UnityEngine;

public class EspecialButton : MonoBehaviour {
    GameObject especial;
    Animator anim;

    // Use this for initialization
    void Start() {
        especial = FindObjectOfType<Shield>().gameObject;
        especial.SetActive(false);
        gameObject.SetActive(false);
        anim = GetComponent<Animator>();

    }

    void FixedUpdate() {
        if (Input.GetButton("Fire3")) {
            Click();
        }
    }

    public void Click() {
        especial.SetActive(true);
        anim.SetBool("Close", true);
        Invoke("Finish", 1.0f);
    }

    void Finish() {
        gameObject.SetActive(false);
    }
}
