/*
 * Opens the exit confirmation panel when Escape (the Android back button) is pressed, and sets its
 * Animator "Open" flag.
 */
using UnityEngine;

public class SairDoJogo : MonoBehaviour
{
    public GameObject confirmar;
    
    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            confirmar.SetActive(true);
            confirmar.GetComponent<Animator>().SetBool("Open" , true);
        }
    }
}
