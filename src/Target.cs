/*
 * Destructible target hit by Bullet-tagged particles. Each hit subtracts the bullet's damage from
 * life and can spawn a popup item per hit. On death it spawns an effect and records its ID number
 * with ManagerScript. It also spawns a popup item, plays an explosion except for the "Atirador"
 * type, counts one quest step under tipo and destroys itself.
 */
using UnityEngine;

public class Target : MonoBehaviour
{

    public float life;
    public GameObject dieEffect;

    //se ela for um alvo com function popup que quebra bater , true
    public bool m_popup;
    public bool popupPerHit;
    Enemy_Popup popup;

    ManagerScript manager;
    ID id;
    bool die;

    public string tipo = "Alvo";

    void Start()
    {
        if(m_popup) popup = GetComponent<Enemy_Popup>();

        manager = FindObjectOfType<ManagerScript>();

       id = GetComponent<ID>();
    }
    
    void OnParticleCollision(GameObject col)
    {
        if(col.tag == "Bullet") 
        {
            // With life at 1 or below, any hit kills at once, whatever the damage: life 3 and
            // damage 2 leave 1, and the next hit kills.
            if(life> 1) TakeDamage( col.GetComponent<Bullet>().damage );
            else Die();
        }
        
   }

    void TakeDamage(float damage)
    {
        // On the killing hit of a per-hit popup target, SpawnerItem runs here and again in Die.
        if(m_popup && popupPerHit)
        {
            popup.SpawnerItem();
            Instantiate(dieEffect, gameObject.transform.position, Quaternion.identity);
        }

        life -= damage;
        if(life <= 0) Die();
    }

    void Die()
    {
        // Destroy waits for the end of the frame; a second hit in the same frame must not count again.
        if(die) return;
        die = true;
        Instantiate(dieEffect, gameObject.transform.position, Quaternion.identity);

        if(id != null) manager.AddObjectToDestroyables( id.number );

        if(m_popup) popup.SpawnerItem();

        //INIMIGO ATIRADOR NAO TOCA A EXPLOSAO
        if(tipo != "Atirador") FindObjectOfType<AudioManager>().Play("Explosion");
        
        SaveQuests.QuestAdd(tipo , 1);

        Destroy(gameObject);
    }
}
