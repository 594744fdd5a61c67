/*
 * A bounce pad. When a collider tagged Player enters its trigger, it zeroes the player's velocity,
 * applies an impulse of forceImpulse upward plus forceImpulseX sideways, plays the jump animation
 * and the Cogumelo sound, and clears the animation flag 0.2 seconds later.
 */
using UnityEngine;

public class Cogumelo : MonoBehaviour
{
    Animator animator;
    public float forceImpulse = 20f;
    public float forceImpulseX = 0f;
    Rigidbody2D player;
    [Tooltip("Tempo para normalizar os movimentos do personagem, só funciona se tiver impulso no eixo X. Se colocar 0 o player não vai normalizar.")]public float timeToNormalize = 0.3f;
    void Start()
    {
        animator = GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Player")
        {
            // Clearing the velocity first makes each bounce start from rest, so the impulse alone
            // sets the launch speed.
            player.velocity = Vector2.zero;
            player.AddForce(new Vector2(forceImpulseX, forceImpulse), ForceMode2D.Impulse);
            if (forceImpulseX != 0f)
            {
                // The player's stop flag is set only for sideways bounces, and it stays set if
                // timeToNormalize is 0.
                player.gameObject.GetComponent<Player>().stop = true;
                if(timeToNormalize != 0f)
                {
                    Invoke("NormalizeX", timeToNormalize);
                }
            }
            animator.SetBool("Jump",true);
            FindObjectOfType<AudioManager>().Play("Cogumelo");
            Invoke("Normalize",0.2f);
        }
    }
    private void Normalize()
    {
        animator.SetBool("Jump",false);
    }
    private void NormalizeX()
    {
        player.gameObject.GetComponent<Player>().stop = false;
    }
}
