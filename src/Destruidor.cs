/*
 * When an object tagged Player enters this trigger, destroys each non-null object listed in
 * destroy, then destroys its own object; a null array skips straight to that.
 */
using UnityEngine.UI;
using UnityEngine;

public class Destruidor : MonoBehaviour
{
    [Tooltip("Destrói os objetos colocados aqui, eviando que fiquem funcionandos causando lag.")]
    public GameObject[] destroy;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            if(destroy != null)
            {
                foreach(GameObject ob in destroy) 
                {
                    if(ob != null)
                    {
                        Destroy(ob);
                    }
                }
            }
            Destroy(this.gameObject);            
        }
    }
}
