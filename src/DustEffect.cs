/*
 * Spawns short-lived smoke puffs for player movement events, all copies of one Smoke prefab.
 * Create picks, by phase name, which anchor transform the puff appears at and how it is scaled or
 * turned, and each puff is destroyed 0.8 seconds later. Wall puffs share a cooldown that Update
 * counts down, so repeated wall calls give at most one puff per 0.2 seconds.
 */
using UnityEngine;

public class DustEffect : MonoBehaviour {

    /// <summary>
    /// Cached in Start; Create reads its localScale so puff size and sign follow the player's
    /// facing.
    /// </summary>
    Transform tr;

    public Transform spawnSmokeDash;
    public Transform spawnSmokeJump;
    public Transform spawnSmokeWall;
    public Transform spawnSmokeFire;
    public Transform spawnSmokeWallJump;

    public GameObject Smoke;

    private bool velDustActive;
    /// <summary>
    /// Seconds left before another wall puff is allowed; only the "Wall" case sets it.
    /// </summary>
    private float dustCooldown;

    [Range(0, 18)]
    [Tooltip("Ao cair, quanto de velocidade o player tem que atingir para criar efeito de fumaça no chão. ")]
    public float velocidadeDust = 10;

    // Use this for initialization
    void Start() {
        tr = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update() {
        if (dustCooldown > 0) {
            dustCooldown -= Time.deltaTime;
        }
    }

    private void TakeSmoke() {
        // Integer Random.Range excludes the upper bound, so step is 1, 2 or 3, picking sound
        // Step1, Step2 or Step3.
        int step = UnityEngine.Random.Range(1, 4);
        FindObjectOfType<AudioManager>().Play("Step" + step);
        GameObject smokeCopy = Instantiate(Smoke, spawnSmokeJump.position, Quaternion.identity);
        // Fixed small x and y; z takes a quarter of the player's x scale, so its sign flips with
        // facing.
        smokeCopy.transform.localScale = new Vector3(0.25f, 0.25f, (tr.localScale.x / 4));
        Destroy(smokeCopy, 0.8f);
    }

    /// <summary>
    /// Matches phase exactly, spaces and case included; any other string spawns nothing.
    /// </summary>
    public void Create(string phase) {
        switch (phase) {
            case "Jump":
                GameObject smokeCopy = Instantiate(Smoke, spawnSmokeJump.position, Quaternion.identity);
                smokeCopy.transform.localScale = tr.localScale / 2;
                smokeCopy.transform.Rotate(0, 0, -90);
                Destroy(smokeCopy, 0.8f);
                break;
            case "Dash":
                GameObject smokeCopy1 = Instantiate(Smoke, spawnSmokeDash.position, Quaternion.identity);
                // Example: a player x scale of -1 gives a puff scale of (3, 3, -3).
                smokeCopy1.transform.localScale = new Vector3(3, 3, (tr.localScale.x * 3));
                Destroy(smokeCopy1, 0.8f);
                break;
            case "Flip":
                GameObject smokeCopy2 = Instantiate(Smoke, spawnSmokeJump.position, Quaternion.identity);
                smokeCopy2.transform.localScale = new Vector3(1, 1, tr.localScale.x);
                Destroy(smokeCopy2, 0.8f);
                break;
            case "Flip na Parede":
                GameObject smokeCopy3 = Instantiate(Smoke, spawnSmokeWallJump.position, Quaternion.identity);
                smokeCopy3.transform.Rotate(0, 0, 90);
                // Divides the prefab's own scale, not the player's, so this puff is quarter size
                // whichever way the player faces.
                smokeCopy3.transform.localScale = smokeCopy3.transform.localScale / 4;
                Destroy(smokeCopy3, 0.8f);
                break;
            case "Fire":
                GameObject smokeCopy4 = Instantiate(Smoke, spawnSmokeFire.position, Quaternion.identity);
                // Copies the fire anchor's rotation so the puff points along that anchor.
                smokeCopy4.transform.rotation = spawnSmokeFire.transform.rotation;
                Destroy(smokeCopy4, 0.8f);
                break;
            case "Fall":
                GameObject smokeCopy5 = Instantiate(Smoke, spawnSmokeJump.position, Quaternion.identity);
                smokeCopy5.transform.localScale = tr.localScale;
                smokeCopy5.transform.Rotate(0, 0, -90);
                Destroy(smokeCopy5, 0.8f);
                break;
            case "Wall":
                // Calls made while the cooldown runs are dropped, not queued.
                if (dustCooldown <= 0) {
                    dustCooldown = 0.2f;
                    GameObject smokeCopy6 = Instantiate(Smoke, spawnSmokeWall.position, Quaternion.identity);
                    smokeCopy6.transform.Rotate(0, 0, -90);
                    smokeCopy6.transform.localScale = smokeCopy6.transform.localScale / 4;
                    Destroy(smokeCopy6, 0.8f);
                }
                break;
        }
    }

}
