/*
 * Each physics step, checks for any collider on the given layers within raio. When one appears, it
 * spawns a single inimigo copy and gives it life and, unless popup is set, the popup item list. No
 * further spawn happens until the circle has been empty for at least one step.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameObject inimigo;
    public float raio, life = 4;
    public LayerMask layer;

    public bool popup;
    bool spawnar;
    bool jaFoi;

    public Itens_Popup[] itens;
    private void FixedUpdate()
    {
        spawnar = Physics2D.OverlapCircle(transform.position, raio, layer);

        if (spawnar)
        {
            Spawn();
        }
        else
        {
            jaFoi = false;
        }
    }

    void Spawn()
    {
        if (!jaFoi)
        {
            GameObject obj = Instantiate(inimigo, transform.position, Quaternion.identity);
            // Each assignment has its own try, so a prefab that lacks one component still gets the
            // others.
            try
            {
                obj.GetComponent<Enemy_Life>().life = life;
            }
            catch { }
            try
            {
                obj.GetComponent<Target>().life = life;
            }
            catch { }

            try
            {
                if (!popup)
                {
                    obj.GetComponent<Enemy_Popup>().itens = itens;
                }
            }
            catch { }

            jaFoi = true;
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        // Draws the detection radius in the editor when selected.
        Gizmos.DrawWireSphere(transform.position, raio);
    }
}
