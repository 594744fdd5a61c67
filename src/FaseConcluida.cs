using UnityEngine;

/// <summary>
/// Level-complete panel. Time keeps running, since NextScene loads the next scene with Invoke.
/// </summary>
public class FaseConcluida : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
        GetComponent<Animator>().SetBool("Open", true);
    }
}
