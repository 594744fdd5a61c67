/*
 * Holds public flags and one integer, buster, that are set per object in the Inspector. Nothing in
 * this class reads or changes them.
 */
using UnityEngine;

public class Effect : MonoBehaviour
{
    public bool framerate;
    public bool dashtime;
    public bool dashcooldown;
    public bool maxbalas;
    public bool icedamage;
    public bool firedamage;
    public bool icemaxbullets;
    public bool firemaxbullets;
    public bool rechargebullets;
    public bool icechance;
    public bool firechance;
    public bool dashninja;
    public bool collect;
    public bool especialbar;
    public bool especialtime;
    public bool clique;
    public bool heart;
    public int buster;
}
