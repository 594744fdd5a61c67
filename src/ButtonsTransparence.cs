/*
 * Sets this object's Image alpha to the stored Save.transparency value on start and whenever
 * Refresh is called again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonsTransparence : MonoBehaviour
{
    private Image imagem;

    void Start()
    {
        imagem = GetComponent<Image>();
        Refresh();
    }

    public void Refresh()
    {
        try
        {
            Color color = imagem.color;
            color.a = Save.transparency;
            imagem.color = color;
        }
        catch { }
    }
}
