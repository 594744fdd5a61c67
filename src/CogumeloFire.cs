/*
 * When a particle hits an object tagged Inimigos, shows the fire object and hides it again seven
 * seconds later.
 */
using UnityEngine;

public class CogumeloFire : MonoBehaviour
{
    public GameObject fire;
    
    void OnParticleCollision(GameObject col)
    {
        if (col.tag == "Inimigos")
        {
            fire.SetActive(true);
            Invoke("DisableFX",7);
        }
    }

    void DisableFX()
    {
        fire.SetActive(false);
    }
}
