using UnityEngine;

/// <summary>
/// The host's part during play: runs frames, moves the player as a physics engine would (its
/// velocity, gravity and the ground of "Fase 1") and reports contacts and particle hits.
/// </summary>
public static class Host
{
    public const float Dt = 0.02f;
    public const float Chao = 1f;

    public static void Step(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(Dt);
            Player player = Object.FindObjectOfType<Player>();
            if (player == null || Time.timeScale == 0) continue;
            var body = player.GetComponent<Rigidbody2D>();
            body.velocity = new Vector2(body.velocity.x, body.velocity.y - 40 * Time.deltaTime);
            Vector3 p = player.transform.position + (Vector3)(body.velocity * Time.deltaTime);
            if (p.y <= Chao)
            {
                p.y = Chao;
                body.velocity = new Vector2(body.velocity.x, 0);
            }
            player.transform.position = p;
        }
    }

    /// <summary>Both objects get OnTriggerEnter2D with the other's collider.</summary>
    public static void Touch(Component a, Component b)
    {
        a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
        b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>());
    }

    public static void Leave(Component a, Component b)
    {
        a.SendMessage("OnTriggerExit2D", b.GetComponent<Collider2D>());
        b.SendMessage("OnTriggerExit2D", a.GetComponent<Collider2D>());
    }

    /// <summary>A particle shot meets a target: each gets OnParticleCollision with the other.</summary>
    public static void Hit(Component target, Component bullet)
    {
        target.SendMessage("OnParticleCollision", bullet.gameObject);
        bullet.SendMessage("OnParticleCollision", target.gameObject);
    }
}
