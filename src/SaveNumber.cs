/*
 * Copies saveNumber into Save.saveNumber when the Player enters this trigger.
 */
using UnityEngine;

public class SaveNumber : MonoBehaviour
{
    public int saveNumber;

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Player") Save.saveNumber = saveNumber;
    }
}
