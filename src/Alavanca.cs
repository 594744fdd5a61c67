/*
 * Opens a door animation when a particle tagged Bullet hits this object and plays an open sound.
 * After timeNormalize seconds it closes the door again with a close sound.
 */
using UnityEngine;

public class Alavanca : MonoBehaviour
{
    public Animator anim;
    private bool abriu;
    public float timeNormalize = 2;

    private void OnParticleCollision(GameObject col)
    {
        // Hits are ignored while the door is open, so the close timer is only scheduled once per
        // opening.
        if (abriu) return;

        if (col.tag == "Bullet")
        {
            anim.SetBool("Open", true);
            Invoke("Normalize", timeNormalize);

            TakeEffect("PortaOpen");

            abriu = true;
        }
    }

    void Normalize()
    {
        if(abriu)
        {
            anim.SetBool("Open", false);

            TakeEffect("PortaClose");
            abriu = false;
        }
    }

    void TakeEffect(string name)
    {
        FindObjectOfType<AudioManager>().Play(name);
    }
}
