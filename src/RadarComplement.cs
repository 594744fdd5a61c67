/*
 * Extends a Radar's detection area with a second trigger collider. It adds and removes the same
 * tags in the Radar's lists and calls its refresh methods exactly as Radar does for its own
 * collider.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RadarComplement : MonoBehaviour
{
    public Radar radar;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Inimigos" || col.tag == "Alvo")
        {
            // There is no duplicate check, so an object already seen by the Radar's own trigger is
            // added a second time.
            radar.targets.Add(col.gameObject);
            radar.OrganizeList();
        }

        if(col.tag == "Gancho")
        {
            radar.G_targets.Add(col.gameObject);
            radar.OrganizeList_G();
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if(col.tag == "Inimigos" || col.tag == "Alvo")
            if(radar.targets.Contains(col.gameObject))
            {
                radar.targets.Remove(col.gameObject);
                radar.OrganizeList();
            }

        if(col.tag == "Gancho")
            if(radar.G_targets.Contains(col.gameObject))
            {
                radar.G_targets.Remove(col.gameObject);
                radar.OrganizeList_G();
            }
    }
}
