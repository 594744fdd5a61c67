/*
 * When the player enters this trigger, activates a random map section from mapas, skipping index
 * 0. It places that section 17 units ahead of this object and deactivates the first entry.
 */
using UnityEngine;

public class Return : MonoBehaviour
{
    public GameObject[] mapas;
    bool colidiu;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player" && !colidiu)
        {
            colidiu = true;

            int random;
            try
            {
                // Under 250 metres the last three maps are left out; for example, with 8 maps the
                // range becomes 1 to 4.
                int excluidos = FindObjectOfType<Distance>().distance < 250 ? 3 : 0;
                random = Random.Range(1, mapas.Length-excluidos);
            }catch
            {
                Debug.Log("Distance Box não foi encontrado");
                random = Random.Range(1, mapas.Length);
            }

            mapas[random].SetActive(true);
            mapas[random].transform.position = new Vector3(gameObject.transform.position.x + 17, -4f, 0f);
            mapas[0].SetActive(false);

            // The colidiu flag blocks repeat triggers for one second.
            Invoke("Not", 1);
        }
    }

    void Not() { colidiu = false; }
}
