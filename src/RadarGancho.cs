/*
 * Keeps the radar's G_targets list in step with objects tagged Gancho entering and leaving this
 * trigger, calling OrganizeList_G after each change.
 */
using System.Collections.Generic;
using UnityEngine;

public class RadarGancho : MonoBehaviour
{
    public Radar radar;

    void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "Gancho")
        {
            radar.G_targets.Add(col.gameObject);
            radar.OrganizeList_G();
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {

        if (col.tag == "Gancho")
        {
            // The list is only changed and reorganized when the object was actually in it.
            if (radar.G_targets.Contains(col.gameObject))
            {
                radar.G_targets.Remove(col.gameObject);
                radar.OrganizeList_G();
            }
        }
    }
}
