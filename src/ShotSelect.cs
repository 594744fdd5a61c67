/*
 * Shows only the button matching ShotBox's selected bullet; it polls every frame and updates when
 * the index changes.
 */
using UnityEngine;

public class ShotSelect : MonoBehaviour
{

    public GameObject [] buttons;
    ShotBox shotbox;
    int salvarIndex;

    void Start()
    {
        shotbox = FindObjectOfType<ShotBox>();

        // Reads selectBullet, which ShotBox sets in its Start. The buttons keep their scene state
        // until the first change.
        salvarIndex = shotbox.selectBullet.index;
    }

    void Update()
    {
        if(salvarIndex != shotbox.selectBullet.index) Definir();

    }


    void Definir()
    {
        for(int i = 0 ; i < buttons.Length ; i ++)
        {
            if(i == shotbox.selectBullet.index) buttons[i].SetActive(true);
            else buttons[i].SetActive(false);
        }

        salvarIndex = shotbox.selectBullet.index;
    }

}
