/*
 * Holds an enemy's life, shows its health bar for timeOfVisible seconds after each change, and
 * handles death from bullets, spikes or any caller of Decrease. Update hides the bar when its
 * timer passes zero and calls Die once life is at or below zero. Die runs once: it plays a sound,
 * spawns the death effect and drops, counts the kill toward quests, records the id with the
 * manager when an ID is present and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy_Life : MonoBehaviour {

    public float life;
    public float timeOfVisible;

    public string tipo = "Ugreman";

    private Slider healthSlider;
    public GameObject healthBox;
    public GameObject dieEffect;

    private bool die;

    Rigidbody2D rd2d;
    private Enemy_Popup popup;
    private ManagerScript manager;
    private AudioManager audioEffects;
    private ID id;

    private float timeDelay;

    // Use this for initialization
    void Start() {
        // The slider is the first one found under healthBox.
        healthSlider = healthBox.gameObject.GetComponentInChildren<Slider>();
        manager = FindObjectOfType<ManagerScript>();
        audioEffects = FindObjectOfType<AudioManager>();
        rd2d = GetComponent<Rigidbody2D>();
        popup = GetComponent<Enemy_Popup>();
        id = GetComponent<ID>();

        healthSlider.maxValue = life;
    }

    /// <summary>
    /// Adds life with no cap; the slider maximum stays at the starting life.
    /// </summary>
    public void Add(float damage) {
        life += damage;

        healthBox.SetActive(true);
        healthSlider.value = life;
        timeDelay = timeOfVisible;
    }

    public void Decrease(float damage) {
        life -= damage;

        healthBox.SetActive(true);
        healthSlider.value = life;
        timeDelay = timeOfVisible;
    }

    void Update() {
        if (timeDelay > 0) {
            timeDelay -= Time.deltaTime;
        }
        if (timeDelay < 0) {
            timeDelay = 0;
            healthBox.SetActive(false);
        }
        if (life <= 0) {
            Die();
        }
    }

    private void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Bullet") {
            // At life 1 or below a bullet kills outright; above it, the bullet's flag keeps one
            // bullet from damaging twice.
            if (life > 1) {
                if (!col.GetComponent<Bullet>().deuDano) {
                    col.GetComponent<Bullet>().deuDano = true;
                    TakeDamage(col.GetComponent<Bullet>().damage);
                }
            }
            else {
                Die();
            }
        }
        if (col.tag == "Espinhos") {
            Die();
        }
    }

    void OnParticleCollision(GameObject col) {
        if (col.tag == "Bullet") {
            if (life > 1) {
                if (!col.GetComponent<Bullet>().deuDano) {
                    col.GetComponent<Bullet>().deuDano = true;
                    TakeDamage(col.GetComponent<Bullet>().damage);
                }
            }
            else {
                Die();
            }
        }
    }

    private void Die() {
        // Destroy takes effect at the end of the frame, so this flag stops a second hit or Update
        // from dropping items again.
        if (die) {
            return;
        }
        die = true;
        audioEffects.Play("UgreDie");
        Instantiate(dieEffect, gameObject.transform.position, Quaternion.identity);
        popup.SpawnerItem();
        SaveQuests.QuestAdd(tipo, 1);

        if (id != null) {
            manager.AddObjectToDestroyables(id.number);
        }

        Destroy(gameObject);
    }

    private void TakeDamage(float damage) {
        // Integer range excludes 3, so one of two hurt sounds is picked.
        switch (Random.Range(1, 3)) {
            case 1:
                audioEffects.Play("UgreDamage");
                break;
            case 2:
                audioEffects.Play("UgreDamage2");
                break;
        }
        Decrease(damage);
        // Every damaging hit adds one point and one hit to the manager.
        manager.pontos++;
        manager.AddHit();

        rd2d.velocity = Vector2.zero;
        rd2d.AddForce(new Vector2(UnityEngine.Random.Range(2, 6) * -transform.localScale.x, UnityEngine.Random.Range(4, 8)), ForceMode2D.Impulse);
    }

}
