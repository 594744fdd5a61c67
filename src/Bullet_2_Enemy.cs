/*
 * A homing enemy shot that moves toward the Player-tagged object found in Start. It dies when vida
 * reaches zero, from player bullet damage by trigger or by particle collision, or at once on
 * touching the player. Die spawns its effects and reports a hit to ManagerScript.
 */
using UnityEngine;

public class Bullet_2_Enemy : MonoBehaviour
{
    [Range(0,5)]
    public int damage;
    public float velocity = 2f;
    public float vida = 1f;
    public GameObject dieEffect;
    public GameObject hitEffect;
    
    Transform target;
    bool stop;

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        if (stop) return;

        transform.position = Vector2.MoveTowards(transform.position, target.position, velocity * Time.deltaTime);

        if (vida <= 0f)
            Die();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Bullet")
        {
            // deuDano marks a bullet that has already dealt damage. If one bullet reaches this
            // object through both the trigger and the particle path, it subtracts its damage only
            // once.
            if (!col.GetComponent<Bullet>().deuDano)
            {
                col.GetComponent<Bullet>().deuDano = true;
                vida -= col.GetComponent<Bullet>().damage;
            }
        }
        else if (col.tag == "Player")
        {
            vida = 0;
        }
    }

    void OnParticleCollision(GameObject col)
    {
        if(col.tag == "Bullet")
        {
            if (!col.GetComponent<Bullet>().deuDano)
            {
                col.GetComponent<Bullet>().deuDano = true;
                vida -= col.GetComponent<Bullet>().damage;
            }
        }
        else if(col.tag == "Player")
        {
            vida = 0;
        }
    }

    void Die()
    {
        stop = true;
        Instantiate(dieEffect, this.gameObject.transform.position, Quaternion.identity);
        Instantiate(hitEffect, this.gameObject.transform.position, Quaternion.identity);

        Destroy(this.gameObject);
        // stop makes Update return early afterwards, so Die, and this AddHit, run once from
        // Update.
        FindObjectOfType<ManagerScript>().AddHit();
        GetComponent<CircleCollider2D>().enabled = false;
    }
}
