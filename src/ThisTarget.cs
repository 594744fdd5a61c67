/*
 * Passes bullet damage to an IntruderLife bar, from both particle collisions and trigger contacts,
 * scaled down by resistDamage.
 */
using UnityEngine;

public class ThisTarget : MonoBehaviour
{
    public IntruderLife lifeBar;
    ManagerScript manager;
    [Range(1f , 4f)]
    public float resistDamage = 1f;
    // Start is called before the first frame update
    void Start()
    {
        manager = FindObjectOfType<ManagerScript>();
    }

    void OnParticleCollision(GameObject col)
    {
        if(col.tag == "Bullet")
        {
            Bullet bullet = col.GetComponent<Bullet>();
            // Example: damage 10 with resistDamage 2.5 deals 4.
            lifeBar.TakeDamageinLife(bullet.damage/resistDamage);

            // Damage applies on every contact, but deuDano makes each bullet count toward AddHit
            // only once.
            if(!bullet.deuDano)
            {
                bullet.deuDano = true;
                manager.AddHit();
            }
        }
       
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Bullet")
        {
            Bullet bullet = col.GetComponent<Bullet>();
            lifeBar.TakeDamageinLife(bullet.damage/resistDamage);

            if(!bullet.deuDano)
            {
                bullet.deuDano = true;
                manager.AddHit();
            }
        }
        
    }
}
