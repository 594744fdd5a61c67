/*
 * A straight-flying enemy shot that moves along its right axis at velocity. It dies with both
 * effects once vida reaches zero, either worn down by player bullet damage or set to zero by
 * touching anything that is not a radar or a bullet.
 */
using UnityEngine;

public class Bullet_1_Enemy : MonoBehaviour
{
    [Range(0,5)]
    public int damage;
    public float velocity = 5f;
    public float vida = 1f;
    public GameObject dieEffect;
    public GameObject hitEffect;

    bool stop;

    void Start()
    {
        
    }

    void Update()
    {
        if (stop) return;

        transform.Translate((Vector2.right * velocity) * Time.deltaTime);

        if (vida <= 0f)
            Die();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Radar") return;

        if (col.tag == "Bullet")
            vida -= col.GetComponent<Bullet>().damage;
        else
            vida = 0;
    }

    void Die()
    {
        stop = true;
        Instantiate(dieEffect, this.gameObject.transform.position, Quaternion.identity);
        Instantiate(hitEffect, this.gameObject.transform.position, Quaternion.identity);

        Destroy(this.gameObject);
        // Destroy takes effect at the end of the frame, so this still runs and the collider stops
        // reporting triggers in the meantime.
        GetComponent<CircleCollider2D>().enabled = false;
    }
}
