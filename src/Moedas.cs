/*
 * Coin, heart or orb pickup. After it touches a "Collect" trigger, it glides toward the player on
 * each physics step. When it touches the player, it credits coins, life or bonus to the manager,
 * plays a sound, spawns a hit effect and destroys itself. Start must run first to find the player,
 * audio and manager. The collect flag is the only link between the trigger handler and
 * FixedUpdate.
 */
using UnityEngine;

public class Moedas : MonoBehaviour {

    public GameObject hitAnimation;
    public int valor = 1;

    /// <summary>
    /// If both flags are set, heart wins over orb; if neither is set, the pickup counts as a coin.
    /// </summary>
    public bool heart, orb;

    ManagerScript manager;
    AudioManager audioEffect;

    Vector2 velocity;
    Transform target;

    bool collect;

    float delayX = 0.1f;
    float delayY = 0.1f;

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<RectTransform>();
        audioEffect = FindObjectOfType<AudioManager>();
        manager = FindObjectOfType<ManagerScript>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Collect")
        {
            collect = true;
            GetComponent<CircleCollider2D>().enabled = false;
        }

        if (col.tag == "Player")
        {
            if (!heart && !orb)
            {
                // The int Random.Range excludes its upper bound, so a coin with valor 1 adds 2 to
                // 5.
                manager.AddMoedas(valor + Random.Range(1, 5));
                audioEffect.Play("CoinCollect");
            }
            else
            if (heart)
            {
                manager.LifeIncrease(valor);
                audioEffect.Play("HeartCollect");
            }
            else
            if (orb)
            {
                // The int range gives 0 to 2 extra, so valor 1 adds 1 to 3.
                manager.BonusAdd(valor + Random.Range(0, 3));
                audioEffect.Play("OrbCollect");
            }

            Instantiate(hitAnimation, transform.position, Quaternion.identity);

            Destroy(this.gameObject);
        }
    }

    void FixedUpdate()
    {
        if (collect)
        {
            // Each axis keeps its own damping velocity between steps, and with 0.1 s smooth times
            // the pickup closes on the player quickly.
            float nx = Mathf.SmoothDamp(transform.position.x, target.position.x, ref velocity.x, delayX);
            float ny = Mathf.SmoothDamp(transform.position.y, target.position.y, ref velocity.y, delayY);

            transform.position = new Vector3(nx, ny, transform.position.z);
        }
    }
}
