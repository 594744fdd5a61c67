/*
 * Timed shield that keeps the player invincible while draining manager.bonus by 1 every
 * especialtime seconds. It removes itself when bonus runs out, when bonus lands on 100 or 200, or
 * when the player dies.
 */
using UnityEngine;

public class Shield : MonoBehaviour
{
    public GameObject DestroyHit;
    
    Player player;
    ManagerScript manager;

    float delay; 

    void Start()
    {
        player = FindObjectOfType<Player>();
        manager = FindObjectOfType<ManagerScript>();

        delay = manager.especialtime;
    }

    void Update()
    {
        if(delay >0) delay -= Time.deltaTime;
        if(delay <= 0) Atualizar();

        if(!player.estaVivo) Die();
    }

    void Atualizar()
    {
        if(manager.bonus > 0)
        {
            player.invencivel = true;

            delay = manager.especialtime;
            manager.BonusAdd(-1);

            // Example: with especialtime 0.5 and bonus 150, the 50th tick brings bonus to 100, so
            // the shield ends after 25 seconds.
            if(manager.bonus == 100 || manager.bonus == 200) Die();
        }
        else Die();
    }

    void Die()
    {
        Instantiate(DestroyHit, transform.position, Quaternion.identity);
        player.invencivel = false;
        FindObjectOfType<AudioManager>().Play("EspecialFim");
        gameObject.SetActive(false);
    }
}
