/*
 * Explodes when the player enters its trigger: it enables the alcance object, plays a sound,
 * spawns the explosion effect and removes itself 0.2 seconds later.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    public GameObject explosion;
    public GameObject alcance;

    void Explode()
    {
        alcance.SetActive(true);
        FindObjectOfType<AudioManager>().Play("Explosion");
        Instantiate(explosion, transform.position, Quaternion.identity);
        Destroy(gameObject, 0.2f);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
            Explode();
    }
}
