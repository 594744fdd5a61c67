/*
 * Shows the number it is given as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class YellowBox : MonoBehaviour
{
    public Text text;

    public void Refresh(int valor)
    {
        text.text = valor.ToString();
    }
}
