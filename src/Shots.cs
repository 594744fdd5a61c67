/*
 * Serializable bullet type: prefabs for the shot, its burst and its hit, plus the index that
 * selection compares.
 */
using System;
using UnityEngine;

[Serializable]
public class Shots
{
    public string type;
    public int index;
    public GameObject shot;
    public GameObject boom;
    public GameObject shotHit;


}
