/*
 * A shot that travels straight to a fixed target point at velocity, with its damage rolled in
 * Start between half and one and a half times the set value, and which expires after TimeDestroy.
 * Touching anything but a player, bullet or item through its trigger stops it, spawns the selected
 * hit effect at the target point and destroys it. Particle collisions with such objects spawn the
 * effect at the struck object's position instead.
 */
using UnityEngine;

public class Bullet_New : MonoBehaviour
{
    [Tooltip("Dano médio do tiro com variação pra mais ou pra menos do valor inserido.")]
    [Range(0, 10)]
    public float damage;

    public Transform shotHitSpawner;

    [HideInInspector]
    public Vector3 target;

    [HideInInspector]
    public bool deuDano;

    [HideInInspector]
    public string type;

    bool stop;
    public Animator anim;
    ShotBox shot;

    [Tooltip("Velocidade em que o tiro será disparado.")]
    public float velocity = 45f;
    [Tooltip("Tempo de vida da bala se ela não encostar em nada.")]
    public float TimeDestroy = 1f;

    void Start()
    {
        shot = FindObjectOfType<ShotBox>();
        type = shot.selectBullet.type;
        damage = Random.Range(damage / 2, damage + (damage / 2));
        Destroy(gameObject, TimeDestroy);

        transform.right = target - transform.position;
    }

    void Update()
    {
        if (stop) return;

        // MoveTowards never overshoots, so the shot halts exactly at the target's x and y. The
        // Vector2 result sets z to 0.
        transform.position = Vector2.MoveTowards(transform.position, new Vector2(target.x, target.y), velocity * Time.deltaTime);
    }

    private void OnParticleCollision(GameObject col)
    {
        if (col.tag == "Player" || col.tag == "Bullet" || col.tag == "Item") return;

        Instantiate(shot.selectBullet.shotHit, col.transform.position, Quaternion.identity);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player" || col.tag == "Bullet" || col.tag == "Item") return;

        Die();
    }

    void Die()
    {
        stop = true;
        Instantiate(shot.selectBullet.shotHit, target, Quaternion.identity);
        Destroy(this.gameObject);
    }
}
