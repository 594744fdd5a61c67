/*
 * Dispose hides this game object by deactivating it.
 */
using UnityEngine;

public class Disable : MonoBehaviour
{
    void Dispose()
    {
        gameObject.SetActive(false);
    }
}
