/*
 * When the player enters the trigger, plays the tip's Close animation and destroys the tip and
 * this object 0.4 seconds later. If the tip has no Animator, nothing happens.
 */
using UnityEngine;

public class DestroyDicas : MonoBehaviour
{

    public GameObject dica;


    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Player")
        {
            try{
            dica.GetComponent<Animator>().SetTrigger("Close");
            Invoke("Dispose",0.4f);
            }catch{

            }
        }
    }

    void Dispose()
    {
        Destroy(dica);
        Destroy(gameObject);
    }
}
