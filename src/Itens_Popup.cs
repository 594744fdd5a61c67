using UnityEngine;

/// <summary>
/// One kind of drop: the pick-up prefab and how many; Enemy_Popup spawns half to all of qtd.
/// </summary>
[System.Serializable]
public class Itens_Popup
{
    public Rigidbody2D item;
    public float qtd;
}
