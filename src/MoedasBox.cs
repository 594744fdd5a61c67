/*
 * Shows an integer as text in the assigned UI Text, replacing the old value on each Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoedasBox : MonoBehaviour
{

    public Text text;

    public void Refresh(int valor)
    {
        text.text = valor.ToString();
    }
}
