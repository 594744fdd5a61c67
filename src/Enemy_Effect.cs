/*
 * Gives an Ice or Fire status by chance on each bullet hit, shows it by toggling arrays of effect
 * objects, and clears it when its timer runs out. A hit that lands turns the other status off,
 * restarts the timer at m_normalize seconds and plays a sound only when the status changes. Update
 * calls Normalize every frame the timer is at or below zero.
 */
using UnityEngine;

public class Enemy_Effect : MonoBehaviour {


    public GameObject[] iceEffect, fireEffect;

    [Tooltip("Quanto maior o número, maior será a resistencia deste personagem contra efeitos de status.")]
    public float resistence = 10;

    public float m_normalize = 4f;

    [HideInInspector]
    public string status;
    [HideInInspector]
    public float salveDamage;

    float timeNormalize;

    private ManagerScript manager;
    private AudioManager audioeffect;

    // Use this for initialization
    void Start() {
        manager = FindObjectOfType<ManagerScript>();
        audioeffect = FindObjectOfType<AudioManager>();
    }

    // Update is called once per frame
    void Update() {

        if (timeNormalize > 0) {
            timeNormalize -= Time.deltaTime;
        }

        if (timeNormalize <= 0) {
            Normalize();
        }
    }

    private void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Bullet") {
            TakeEffectRandomChance(col.GetComponent<Bullet>().type, col.GetComponent<Bullet>().damage);
        }

    }
    void OnParticleCollision(GameObject col) {
        if (col.tag == "Bullet") {
            TakeEffectRandomChance(col.GetComponent<Bullet>().type, col.GetComponent<Bullet>().damage);

        }
    }

    public void TakeEffectRandomChance(string type, float damage) {

        // Float range with the upper bound included. Example: resistence 10 and damage 2 give 0 to
        // 8, and with icechance 0 the status lands when the roll is at most 1, about one time in
        // eight.
        float chance = UnityEngine.Random.Range(0, (resistence - damage));
        salveDamage = damage;
        switch (type) {
            case "Ice":
                if (chance <= 1 + manager.icechance) {
                    if (status != "Ice") {
                        audioeffect.Play("Freeze");
                    }
                    IceEffectsActive(true);
                    FireEffectsActive(false);
                    timeNormalize = m_normalize;
                    status = type;
                }
                break;

            case "Fire":
                if (chance <= 1 + manager.firechance) {
                    if (status != "Fire") {
                        audioeffect.Play("Fire");
                    }
                    IceEffectsActive(false);
                    FireEffectsActive(true);
                    timeNormalize = m_normalize;
                    status = type;
                }
                break;

        }
    }

    void Normalize() {
        IceEffectsActive(false);
        FireEffectsActive(false);
        status = string.Empty;
    }

    void FireEffectsActive(bool valor) {
        // Returns early when no array is assigned; the ice method below does the same.
        if (fireEffect == null) { return; }
        foreach (GameObject go in fireEffect) {
            go.SetActive(valor);
        }
    }
    void IceEffectsActive(bool valor) {
        if (iceEffect == null) { return; }
        foreach (GameObject go in iceEffect) {
            go.SetActive(valor);
        }
    }


}
