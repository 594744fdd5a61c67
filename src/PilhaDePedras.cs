/*
 * A pile of rigidbody blocks that loses one vida per particle hit and bursts when vida reaches
 * exactly 0. Start gives each child block its own random delay. When destroy is set, Update uses
 * those delays to explode and hide the blocks one after another. Die records the pile's ID with
 * the ManagerScript and destroys it after 2 s.
 */
using System.Collections.Generic;
using UnityEngine;

public class PilhaDePedras : MonoBehaviour
{
    Rigidbody2D[] blocks;
    ID id;
    public GameObject explosion;
    public bool destroy;
    public float vida = 1;

    List<float> valor = new List<float>();

    private void Start()
    {
        blocks = GetComponentsInChildren<Rigidbody2D>();
        id = GetComponent<ID>();

        for (int i = 0; i < blocks.Length; i++)
        {
            // Each block waits 0.1 to 0.5 s before its explosion, so the blocks don't all explode
            // on the same frame.
            valor.Add(Random.Range(0.1f, 0.5f));
        }
    }

    private void OnParticleCollision(GameObject col)
    {
        vida--;

        // Die runs only on the hit that brings vida to exactly 0; later hits push it below 0
        // without running Die again.
        if (vida == 0)
        {
            Die();
        }
    }

    void Update()
    {
        if (vida == 0 && destroy)
        {
            for (int i = 0; i < valor.Count; i++)
            {
                if (valor[i] > 0)
                {
                    valor[i] -= Time.deltaTime;
                }

                // The activeSelf check makes each block explode only once.
                if (valor[i] <= 0 && blocks[i].gameObject.activeSelf)
                {
                    Instantiate(explosion, blocks[i].transform.position, Quaternion.identity);
                    blocks[i].gameObject.SetActive(false);
                }
            }
        }
    }

    void Die()
    {
        gameObject.GetComponent<BoxCollider2D>().enabled = false;

        for (int i = 0; i < blocks.Length; i++)
        {
            // The integer range gives a sideways push of -50 to 49 and an upward push of 30 to 59.
            blocks[i].AddForce(new Vector2(Random.Range(-50, 50), Random.Range(30, 60)), ForceMode2D.Impulse);
            blocks[i].MoveRotation(180);
        }

        if (destroy)
        {
            if (id != null)
            {
                FindObjectOfType<ManagerScript>().AddObjectToDestroyables(id.number);
            }

            Destroy(gameObject, 2);
        }
    }
}
