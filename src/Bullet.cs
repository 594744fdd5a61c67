/*
 * A fired shot, aimed at target in Start, whose damage is rolled and boosted once and then read by
 * whatever it hits. On striking an enemy or a target that has not yet been damaged by it, it plays
 * a hit sound and spawns the selected bullet's hit effect at the first collision point.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [Tooltip("Dano médio do tiro com variação pra mais ou pra menos do valor inserido.")]
    [Range (0,10)]
    public float damage;

    [Tooltip("Tempo de vida da bala se ela não encostar em nada.")]
    public float TimeDestroy = 1f;

    [HideInInspector]
    public Vector3 target;

    [HideInInspector]
    public bool deuDano;

    [HideInInspector]
    public string type;

    ShotBox shot;

    private ParticleSystem m_particleSystem;
    private List<ParticleCollisionEvent> m_collisionEvent = new List<ParticleCollisionEvent>();

    ManagerScript manager;

    void Start()
    {
        manager = FindObjectOfType<ManagerScript>();

        m_particleSystem = GetComponent<ParticleSystem>();
        shot = FindObjectOfType<ShotBox>();
        // Rolls damage uniformly between half and one and a half times the set value. With 4, the
        // result lies between 2 and 6.
        damage = Random.Range(damage/2, damage + (damage/2));
        Destroy(gameObject, TimeDestroy);

        if(shot != null)
            type = shot.selectBullet.type;

        // Any type other than Ice gets the fire bonus instead.
        damage += type == "Ice" ? manager.addicedamage : manager.addfiredamage;

        transform.right = target - transform.position;
    }

    void OnParticleCollision(GameObject col)
    {
        if (col.tag == "Inimigos" || col.tag == "Alvo")
        {
            if (deuDano) return;

            FindObjectOfType<AudioManager>().Play("IceHit");

            ParticlePhysicsExtensions.GetCollisionEvents(m_particleSystem, col, m_collisionEvent);
            Vector3 pos = m_collisionEvent[0].intersection;

            if (shot != null)
            {
                Instantiate(shot.selectBullet.shotHit, pos, Quaternion.identity);
            }
        }
    }


}
