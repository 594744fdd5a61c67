/*
 * Shows the bullet count beside a followed object. Its panel opens whenever the count changes or
 * the player is out of bullets, and closes after timeToExit seconds without either.
 */
using UnityEngine;

public class BulletBox : MonoBehaviour
{
    ManagerScript manager;
    public UnityEngine.UI.Text text;
    Animator anim;

    public Transform follow;
    public float timeToExit;

    float timeCooldown;
    int salvarQtdBalas;

    void Start()
    {
        manager = FindObjectOfType<ManagerScript>();
        anim = GetComponent<Animator>();

        salvarQtdBalas = manager.balas;
    }

    void Update()
    {
        if (timeCooldown > 0)
            timeCooldown -= Time.deltaTime;

        // While semBalas holds, the cooldown is reset every frame, so the panel stays open.
        if(salvarQtdBalas != manager.balas || manager.semBalas)
        {
            anim.SetBool("Open", true);
            salvarQtdBalas = manager.balas;
            timeCooldown = timeToExit;
        }

        if(timeCooldown <= 0)
        {
            timeCooldown = 0;
            anim.SetBool("Open", false);
        }

        text.transform.localScale = new Vector3(1 * follow.localScale.x, 1, 1);

        if (manager.semBalas)
        {
            text.text = "...";
            return;
        }

        text.text = manager.balas.ToString();
    }
}
