/*
 * Revive panel shown on player death. Enabling it freezes time; if the single revive was already
 * used, it opens the FaseConcluidaTempo restart panel instead.
 */
using UnityEngine;

public class Renascer : MonoBehaviour
{
    Player player;
    ManagerScript manager;
    public GameObject restart;

    void Awake()
    {
        player = FindObjectOfType<Player>();
        manager = FindObjectOfType<ManagerScript>();
    }
    //abre no morte do player
    void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        Time.timeScale = 0;

        if(manager.renasceu) restart.GetComponent<FaseConcluidaTempo>().Open();
    }

    public void Restart()
    {
        // Restores 6 life before reviving the player, then marks the revive as used so the next
        // death goes straight to the restart panel.
        manager.LifeIncrease(6);
        player.Renascer();
        manager.renasceu = true;
    }
}
