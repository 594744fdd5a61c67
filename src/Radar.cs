/*
 * Tracks the enemy/target objects and hook objects currently inside this object's 2D trigger, and
 * tells the Player whenever either set changes. RadarComplement feeds the same lists from a second
 * collider, so both triggers together form the detection area. Each change rebuilds the matching
 * array before the Player callback runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Radar : MonoBehaviour
{
    [HideInInspector]
    public GameObject [] enemies;
    [HideInInspector]
    public GameObject [] ganchos;
    [HideInInspector]
    public List<GameObject> targets = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> G_targets = new List<GameObject>();
    Player player;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    public void OrganizeList()
    {
        // Rebuilt before DefinirAlvo is called, so any read of enemies from there sees the current
        // targets.
        enemies = targets.ToArray();
        player.DefinirAlvo();
    }
    public void OrganizeList_G()
    {
        ganchos = G_targets.ToArray();
        player.DefinirGancho();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Tags "Inimigos" and "Alvo" both count as targets; "Gancho" is tracked in its own list.
        if(col.tag == "Inimigos" || col.tag == "Alvo")
        {
            targets.Add(col.gameObject);
            OrganizeList();
        }
        
        if(col.tag == "Gancho")
        {
            G_targets.Add(col.gameObject);
            OrganizeList_G();
        }
    }
    private void OnTriggerExit2D(Collider2D col)
    {
        if(col.tag == "Inimigos" || col.tag == "Alvo")
            if(targets.Contains(col.gameObject))
            {
                // List.Remove drops only one occurrence. An object added through both this trigger
                // and RadarComplement stays listed until it has left both.
                targets.Remove(col.gameObject);
                OrganizeList();
            }

        if(col.tag == "Gancho")
            if(G_targets.Contains(col.gameObject))
            {
                G_targets.Remove(col.gameObject);
                OrganizeList_G();
            }
    }
    
}
