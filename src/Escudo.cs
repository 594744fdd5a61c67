/*
 * Runs a shield whose slider starts at life and drains by destructTime per second. Trigger hits
 * from Inimigos or Bullet, and Bullet particle collisions, each take 5. At zero the shield spawns
 * DestroyHit and destroys itself.
 */
using UnityEngine.UI;
using UnityEngine;

public class Escudo : MonoBehaviour
{
    public float life;

    public GameObject DestroyHit;
    public Slider health;

    [Tooltip("Velocidade em que o escudo vai se destruir, quanto maior mais rápido. 1 = normal.")]
    [Range(1, 4)]
    public float destructTime = 1;

    void Start()
    {
        health.maxValue = life;

        health.value = life;
    }

    // Update is called once per frame
    void Update()
    {

        if (health.value > 0)
        {
            health.value -= Time.deltaTime * destructTime;
        }

        if (health.value <= 0)
        {
            Die();
        }
    }

    void Die()
    {
        Instantiate(DestroyHit, transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Inimigos" || col.tag == "Bullet")
        {
            // Health can go below zero here, and the next Update then calls Die.
            health.value -= 5;
        }
    }

    private void OnParticleCollision(GameObject col)
    {
        if (col.tag == "Bullet")
        {
            health.value -= 5;
        }
    }
}
