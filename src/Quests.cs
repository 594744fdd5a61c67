/*
 * Serializable quest entry edited in the Inspector; valor and concluido are hidden runtime
 * progress toward maxValor.
 */
using System;
using UnityEngine;

[Serializable]

public class Quests
{
    public string titulo;
    [TextArea(3,10)]
    public string description;
    public float maxValor;
    [HideInInspector]
    public float valor;
    public int bonus;
    [HideInInspector]
    public bool concluido;
}
