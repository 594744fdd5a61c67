/*
 * Drives a ground enemy that walks back and forth, turning at ledges and walls, and takes damage,
 * knockback and status effects from bullets. Each physics step probes two circles against the
 * solid layer and sets horizontal speed to velocidade times velocityAdd. Hits lower vidas, show
 * the health bar for two seconds and tint the sprite for four, with Ice slowing or stopping and
 * Fire speeding the walk. At zero health it leaves a death effect and three coins and destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour {

    private SpriteRenderer render;

    public Slider healthSlider;
    public GameObject healthBox;
    Rigidbody2D rd;
    Transform tr;
    public Transform verificaChao;
    public Transform verificaParede;

    bool estaNaParede;
    bool estaNoChao;
    /// <summary>
    /// Set true in Awake; Flip keeps it, the x scale sign and the sign of velocidade in step.
    /// </summary>
    bool viradoParaDireita;

    public float vidas = 10;
    public float velocidade;
    public float raioValidaChao;
    public float raioValidaParede;

    public LayerMask solido;

    public Transform spawnMoedas;
    public Rigidbody2D moeda;

    public GameObject dieEffect;
    public GameObject iceEffect;

    /// <summary>
    /// Speed multiplier from status: 1 normal, 0.5 iced, 0 frozen, 2 burning.
    /// </summary>
    float velocityAdd;
    bool die;

    // Use this for initialization
    void Awake() {
        rd = GetComponent<Rigidbody2D>();
        tr = GetComponent<Transform>();
        render = GetComponent<SpriteRenderer>();
        velocityAdd = 1;
        viradoParaDireita = true;
        healthSlider.maxValue = vidas;
    }

    private void FixedUpdate() {

        EnemyMovements();

    }

    private void EnemyMovements() {
        estaNoChao = Physics2D.OverlapCircle(verificaChao.position, raioValidaChao, solido);
        estaNaParede = Physics2D.OverlapCircle(verificaParede.position, raioValidaParede, solido);

        // Both branches flip on the same condition: no ground under the front probe, or a wall
        // touched.
        if ((!estaNoChao || estaNaParede) && viradoParaDireita) {
            Flip();
        }
        else if ((!estaNoChao || estaNaParede) && !viradoParaDireita) {
            Flip();
        }


        // In the air the horizontal velocity is left alone, so knockback and falls play out.
        if (estaNoChao) {
            rd.velocity = new Vector2(velocidade * velocityAdd, rd.velocity.y);
        }
    }

    private void Flip() {
        viradoParaDireita = !viradoParaDireita;

        tr.localScale = new Vector2(-tr.localScale.x, tr.localScale.y);
        velocidade *= -1;
        // The child's x scale carries the parent's sign, so the two cancel in world space: parent
        // -1 gives child -0.03 and the bar still reads left to right.
        healthBox.transform.localScale = new Vector3(0.03f * tr.localScale.x, 0.03f, 1);
    }

    private void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Bullet") {
            if (vidas > 1) {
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
        // Destroy is deferred to the end of the frame, so a second hit in the same frame must not
        // drop the coins again.
        if (die) return;
        die = true;
        Instantiate(dieEffect, gameObject.transform.position, Quaternion.identity);

        SpawnerItem(moeda, 3);
        Destroy(gameObject);
    }

    private void SpawnerItem(Rigidbody2D item, int qtd) {
        for (int i = 0; i < qtd; i++) {
            Rigidbody2D moneyCopy = Instantiate(item, spawnMoedas.position, Quaternion.identity);
            // Integer ranges: x from -15 to 15 and y from 10 to 19 for each coin.
            moneyCopy.AddForce(new Vector2(UnityEngine.Random.Range(-15, 16), UnityEngine.Random.Range(10, 20)), ForceMode2D.Impulse);
        }
    }

    private void TakeDamage(float damage) {
        vidas = vidas - damage;

        rd.velocity = Vector2.zero;
        // Impulse against the facing: with x scale 1 it is pushed 2 to 5 units toward negative x
        // and 2 to 7 up.
        rd.AddForce(new Vector2(UnityEngine.Random.Range(2, 6) * -tr.localScale.x, UnityEngine.Random.Range(2, 8)), ForceMode2D.Impulse);
        healthBox.SetActive(true);
        healthSlider.value = vidas;
        Invoke("SumirHealthBox", 2.0f);
    }

    void TakeEffect(string type) {

        switch (type) {
            case "Ice":
                render.color = Color.blue;
                float chance = UnityEngine.Random.Range(0, 5);
                // Every ice hit halves speed; a roll of 0 out of 0 to 4 stops it and shows the ice
                // effect.
                velocityAdd = 0.5f;
                if (chance == 0) {
                    velocityAdd = 0f;
                    iceEffect.SetActive(true);
                }
                break;
            case "Fire":
                render.color = Color.red;
                velocityAdd = 2f;
                break;
        }
        Invoke("NormalizaCor", 4f);
    }


    void SumirHealthBox() {
        healthBox.SetActive(false);
    }

    void NormalizaCor() {
        iceEffect.SetActive(false);
        velocityAdd = 1;
        render.color = Color.white;
    }

    /// <summary>
    /// Editor only: draws the ground and wall probe radii when the object is selected.
    /// </summary>
    private void OnDrawGizmosSelected() {
        Gizmos.color = Color.red;

        Gizmos.DrawWireSphere(verificaChao.position, raioValidaChao);
        Gizmos.DrawWireSphere(verificaParede.position, raioValidaParede);
    }
}
