using UnityEngine;

/// <summary>
/// Enemy type with no behaviour of its own beyond what Enemies gives it.
/// </summary>
public class Enemy_Aircraft_Small : Enemies
{
    // Start is called before the first frame update
    void Start()
    {
    }
}
