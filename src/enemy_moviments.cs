/*
 * Moves a flying enemy toward the object tagged Player with Mathf.SmoothDamp, once it is within
 * distance on both axes, or always when distance is 0. A three-step cycle in pass lines up with
 * the player's x at the starting height, then darts to a random point near the player, then starts
 * over. Unless the Ice status is set, it turns to face the player. It expects Enemy_Effect and
 * Enemy_Life on the same object.
 */
using UnityEngine;

public class enemy_moviments : MonoBehaviour {

    Transform target;
    Transform tr;

    Enemy_Life life;
    Enemy_Effect effect;

    Vector2 pos, originalPos, finalPos, randPos, vel;
    int pass;

    float axis, velOriginal;

    /// <summary>
    /// Passed to SmoothDamp as the smooth time, so larger values make the enemy slower.
    /// </summary>
    public float velocity = 1;

    public float distance = 12;

    bool esquerda;

    // Use this for initialization
    void Start() {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        effect = GetComponent<Enemy_Effect>();
        life = GetComponent<Enemy_Life>();
        tr = GetComponent<Transform>();
        pos = new Vector2(transform.position.x, transform.position.y);
        originalPos = new Vector2(transform.position.x, transform.position.y);
        pass = 0;
        velOriginal = velocity;
    }

    void FixedUpdate() {


        float distX = distance == 0 ? 0 : calc_distance(transform.position.x, target.position.x);
        float distY = distance == 0 ? 0 : calc_distance(transform.position.y, target.position.y);

        bool todos = false;

        if (distX <= distance && distY <= distance || distance == 0) {
            todos = true;
        }

        if (!todos) { return; }

        if (effect.status == "Ice") {
            // Compounds on each physics step while iced, slowing the enemy further; any other step
            // restores velOriginal.
            velocity = velocity * 3f;
        }
        else {
            velocity = velOriginal;

            axis = calc_distance2(transform.position.x, target.position.x);
            // axis is own x minus player x, so a positive value means the player is to the left.
            if (axis > 0 && !esquerda || axis < 0 && esquerda) {
                Flip();
            }
        }

        switch (pass) {
            case 0:
                finalPos = new Vector2(target.position.x, originalPos.y);
                if (calc_distance(transform.position.x, target.position.x) <= 2) {
                    pass = 1;
                }
                break;
            case 1:
                // Float ranges: x within 10 of the player, and y from the start height to 4 above
                // it.
                randPos = new Vector2(Random.Range(target.position.x - 10, target.position.x + 10), Random.Range(originalPos.y, originalPos.y + 4));
                pass = 2;
                break;
            case 2:
                finalPos = new Vector2(randPos.x, randPos.y);
                // Goes back to lining up once 6 units from the player on x or 6 from the start
                // height.
                if (calc_distance(transform.position.x, target.position.x) >= 6 || calc_distance(transform.position.y, originalPos.y) >= 6) {
                    pass = 0;
                }
                break;
        }


        pos.x = Mathf.SmoothDamp(transform.position.x, finalPos.x, ref vel.x, velocity);
        pos.y = Mathf.SmoothDamp(transform.position.y, finalPos.y, ref vel.y, velocity);

        transform.position = new Vector3(pos.x, pos.y, transform.position.z);
    }

    void Flip() {
        esquerda = !esquerda;

        tr.localScale = new Vector2(-tr.localScale.x, tr.localScale.y);
        life.healthBox.transform.localScale = new Vector3(0.03f * tr.localScale.x, 0.03f, 1); //Se a body de vida não tem scala negativa, a vida não aparece.
    }

    float calc_distance(float x, float y) {

        return Mathf.Abs(x - y);


    }

    float calc_distance2(float x, float y) {

        return x - y;


    }
}
