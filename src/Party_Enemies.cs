/*
 * Watches a group of Enemies and, once all of them are dead or inactive, runs the group death
 * once. The death spawns a death effect and scattered coins, starts the death animations and
 * schedules destruction. From then until the object is destroyed, each physics step counts down a
 * timer that spawns random explosions.
 */
using UnityEngine;
using UnityEngine.UI;

public class Party_Enemies : MonoBehaviour
{
    public Enemies[] enemies;
    int inimigosVivos;

    public int dropMax; //quantos itens disparados

    public Transform spawnMoedas;
    public Rigidbody2D moeda;
    public Transform explosion;
    public Transform explosionSpawner;
    public GameObject dieEffect;
    public GameObject dieSmoke;
    public GameObject[] smokes;

    Animator anim;

    bool die;
    float timeDelay;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        if (!die)
        {
            // Recounted from the full length every step, so a death is never subtracted twice;
            // e.g. 3 enemies with 2 dead leaves 1.
            inimigosVivos = enemies.Length;

            for (int i = 0; i < enemies.Length; i++)
            {
                // An enemy counts as dead when its lives are gone or it is inactive or disabled,
                // and its matching smokes entry is shown, so smokes must be at least as long as
                // enemies.
                if (enemies[i].vidas <= 0 || !enemies[i].isActiveAndEnabled)
                {
                    inimigosVivos -= 1;
                    smokes[i].SetActive(true);
                }
            }

            if (inimigosVivos == 0)
            {
                Die();
            }
        }
        else
        {
            Explosion();
        }
    }

    void Smoke(Enemies enemies, int index)
    {
        if (dieSmoke != null && !enemies.smoke)
        {
            enemies.smoke = true; //efeito de fumaça nao pode ser repetivo
            smokes[index].SetActive(true);
        }
    }

    void Die()
    {
        if (dieEffect != null)
        {
            Instantiate(dieEffect, gameObject.transform.position, Quaternion.identity);
        }

        SpawnerItem(moeda, dropMax); //item, quantidade

        anim.SetBool("Die", true);
        Destroy(gameObject, 1.4f);
        // Setting die stops FixedUpdate from counting again, so Die runs only once and Explosion
        // runs from the next step on.
        die = true;

        foreach (GameObject item in smokes)
        {
            item.GetComponent<Animator>().SetBool("Die", true);
        }
    }

    void SpawnerItem(Rigidbody2D item, int qtd)
    {
        for (int i = 0; i < qtd; i++)
        {
            Rigidbody2D newItem = Instantiate(item, spawnMoedas.position, Quaternion.identity);
            // The integer Random.Range leaves out its upper bound, so the sideways push is -15 to
            // 15 and the upward push 10 to 19.
            newItem.AddForce(new Vector2(Random.Range(-15, 16), Random.Range(10, 20)), ForceMode2D.Impulse);
        }
    }

    void Explosion()
    {
        if (timeDelay > 0)
        {
            timeDelay -= Time.deltaTime;
        }

        if (timeDelay <= 0)
        {
            // Each explosion lands up to 2 units left or 1 right, and 1 up or down, of
            // explosionSpawner.
            float x = Random.Range(-2f, 1f);
            float y = Random.Range(-1f, 1f);

            if (explosion != null)
            {
                Instantiate(explosion, new Vector3(explosionSpawner.position.x + x, explosionSpawner.position.y + y, transform.position.z), Quaternion.identity);
            }

            // Resetting to 0.2 s spaces the explosions about 0.2 s apart until the object is
            // destroyed 1.4 s after Die.
            timeDelay = 0.2f;
        }
    }
}
