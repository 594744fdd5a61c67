/*
 * A rope zone. When a living player enters the trigger, it shows the rope line and the extra
 * collider and sets the player's naCorda flag. Leaving the trigger, or dying while on the rope,
 * hides both again.
 */
using UnityEngine;

public class Corrente : MonoBehaviour
{

    public GameObject m_collider, m_fioArco;
    Player player;
    bool naCorda;

    void Start()
    {
        player = FindObjectOfType<Player>();
        naCorda = false;
        m_collider.SetActive(false);
    }

    void Update()
    {
        // Polling each frame covers a death inside the trigger, which raises no exit event.
        if(naCorda && player.estaVivo == false){
            Exit();
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Player" && player.estaVivo){
            naCorda = true;
            m_fioArco.SetActive(true);
            m_collider.SetActive(true);
            player.naCorda = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if(col.tag == "Player"){
            Exit();
        }
    }

    void Exit(){
            m_fioArco.SetActive(false);
            m_collider.SetActive(false);
            // A dead player's naCorda flag is left as it is, and only this object's own state is
            // reset.
            if(player.estaVivo){
                player.naCorda = false;
            }
            naCorda = false;
    }
}
