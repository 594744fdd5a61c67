/*
 * Chases the player only while the player is within distance on both axes. It cycles through three
 * steps: approach the player's x at its starting height, pick a random point near the player, then
 * drift there until it strays far enough to restart. Positions are eased with SmoothDamp, and the
 * sprite is mirrored to face the player. Start must run before FixedUpdate to cache the player and
 * the starting position.
 */
using UnityEngine;

public class Moviments : MonoBehaviour
{
    /// <summary>
    /// Passed to SmoothDamp as the smooth time in seconds, so larger values move slower; it is
    /// restored from velOriginal on every active step.
    /// </summary>
    public float velocity = 1;
    public float distance = 12;

    Transform target;
    Vector2 vel;
    Transform tr;
	Vector2 pos, originalPos, finalPos, randPos;
	int pass;
	float axis;
	float velOriginal;

    bool esquerda;

	void Start()
	{
		target = GameObject.FindGameObjectWithTag("Player").transform;
		tr = GetComponent<Transform>();
		pos = new Vector2(transform.position.x, transform.position.y);
		originalPos = new Vector2(transform.position.x, transform.position.y);

		pass = 0;

		velOriginal = velocity;
	}

	void FixedUpdate () 
	{
        float distX = calc_distance(transform.position.x, target.position.x);
        float distY = calc_distance(transform.position.y, target.position.y);

        bool todos = false;

        // The range test is a square, not a circle: with distance 12, a player 10 away in x and 11
        // in y still counts as in range.
        if (distX <= distance && distY <= distance)
        {
            todos = true;
        }

        if (!todos)
        {
            return;
        }

		velocity = velOriginal;

		// Signed x difference; a positive value means this object is to the right of the player.
		axis = calc_distance2(transform.position.x, target.position.x);

        // Flips whenever the facing flag disagrees with the player's side, so it flips once per
        // side change.
        if (axis > 0 && !esquerda || axis < 0 && esquerda)
        {
            Flip(); 
        }

        switch (pass)
        {
            //Vai em Direção do personagem
            case 0:
                finalPos = new Vector2(target.position.x, originalPos.y);
                // Coming within 2 units horizontally of the player switches to choosing a random
                // point.
                if (calc_distance(transform.position.x, target.position.x) <= 2)
                {
                    pass = 1;
                }
            break;

            //Salva posição com um desvio aleatorio
            case 1:
                // The float Range includes both ends: x falls within 10 of the player, and y lies
                // between the start height and 4 above it.
                randPos = new Vector2(Random.Range(target.position.x - 10, target.position.x + 10), Random.Range(originalPos.y, originalPos.y + 4));
                pass = 2;
            break;

            //Anda em Direção da posição aleatoria
            case 2:
                finalPos = new Vector2(randPos.x, randPos.y);
                // Going back to approach happens once the object is 6 or more units from the
                // player in x or from its start height in y.
                if (calc_distance(transform.position.x, target.position.x) >= 6 || calc_distance(transform.position.y, originalPos.y) >= 6)
                {
                    pass = 0;
                }
            break;
        }

        pos.x = Mathf.SmoothDamp(transform.position.x, finalPos.x, ref vel.x, velocity);
        pos.y = Mathf.SmoothDamp(transform.position.y, finalPos.y, ref vel.y, velocity);

		transform.position = new Vector3(pos.x, pos.y, transform.position.z);
    }

    void Flip()
    {
        esquerda = !esquerda;
        tr.localScale = new Vector2(-tr.localScale.x, tr.localScale.y);
    }

    float calc_distance(float x, float y)
	{
		return Mathf.Abs(x - y);
	}

	float calc_distance2(float x, float y)
	{
		return x - y;
	}
}
