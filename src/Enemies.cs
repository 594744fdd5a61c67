/*
 * Tracks an enemy's health from bullet hits, shows a health bar and a colour tint for a while
 * after each hit, and hides the enemy when health runs out. TakeDamage starts a five second timer,
 * and when Update sees it drop below zero, Normalize clears the bar, tint and status.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemies : MonoBehaviour {

    public GameObject healthBox;
    public Slider healthSlider;
    public GameObject dieEffect;
    public GameObject iceEffect;
    public SpriteRenderer render;

    public float vidas = 10f;
    /// <summary>
    /// Seconds the bar and tint stay up; Normalize sets it back to 0, so the reset runs once per
    /// timeout.
    /// </summary>
    private float timeDelay;

    [HideInInspector]
    public string status;
    [HideInInspector]
    public bool smoke;

    private void Awake() {
        healthSlider.maxValue = vidas;
    }

    void Update() {
        if (timeDelay > 0) {
            timeDelay -= Time.deltaTime;
        }
        if (timeDelay < 0) {
            Normalize();
        }
    }

    private void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Bullet") {
            // At vidas 1 or below, the next bullet kills without applying damage. A hit that takes
            // vidas to 0 or below kills at once.
            if (vidas > 1) {
                // The flag on the bullet keeps one bullet from dealing damage more than once.
                if (!col.GetComponent<Bullet>().deuDano) {
                    col.GetComponent<Bullet>().deuDano = true;
                    TakeDamage(col.GetComponent<Bullet>().damage);
                    TakeEffect(col.GetComponent<Bullet>().type);
                    if (vidas <= 0) Die();
                }
            }
            else {
                Die();
            }
        }
    }
    private void Die() {
        Instantiate(dieEffect, gameObject.transform.position, Quaternion.identity);

        Normalize();
        // Deactivates rather than destroys, and vidas is not reset.
        gameObject.SetActive(false);
    }

    private void TakeDamage(float damage) {
        vidas = vidas - damage;

        healthBox.SetActive(true);
        healthSlider.value = vidas;
        timeDelay = 5.0f;
    }

    void TakeEffect(string type) {
        switch (type) {
            case "Ice":
                render.color = Color.blue;
                // Integer range 0 to 4, so the ice effect and status come on one hit in five;
                // otherwise only the blue tint shows.
                float chance = UnityEngine.Random.Range(0, 5);
                if (chance == 0) {
                    iceEffect.SetActive(true);
                    status = type;
                }
                break;
            case "Fire":
                render.color = Color.red;
                status = type;
                break;
        }

    }

    void Normalize() {
        timeDelay = 0f;
        healthBox.SetActive(false);
        iceEffect.SetActive(false);
        render.color = Color.white;
        status = string.Empty;
    }
}
