using UnityEngine;

/// <summary>
/// Names an object for the checkpoints: one whose number was saved in Save.destroyables removes
/// itself when its scene starts, so what was destroyed before the last checkpoint stays gone.
/// </summary>
public class ID : MonoBehaviour
{
    public string number;

    void Start()
    {
        if (Save.destroyables.Contains(number))
        {
            Destroy(gameObject);
        }
    }
}
