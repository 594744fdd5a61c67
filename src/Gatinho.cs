using UnityEngine;

/// <summary>
/// The cat that hands out Recompensa prizes: its button opens the Recompensa panel, whose own
/// button draws the prize; taking it grants the prize and spends a turn. maisGatinhos are the
/// extra turns, and the cat leaves when it has none.
/// </summary>
public class Gatinho : MonoBehaviour
{
    public Recompensa recompensa;
    [HideInInspector]
    public bool despause;
    public int maisGatinhos;

    public void Open()
    {
        recompensa.gameObject.SetActive(true);
    }

    public void Take()
    {
        recompensa.TakeRecompensa();
        recompensa.gameObject.SetActive(false);
        // Something else paused the game for this prize, as Bau does.
        if (despause)
        {
            Time.timeScale = 1;
            despause = false;
        }
        if (maisGatinhos > 0)
        {
            maisGatinhos--;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
