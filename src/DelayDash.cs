/*
 * Each physics step keeps this object at the player's position offset by posX and posY, keeping
 * its own z, and sets its material's _Cutoff to 1.
 */
using UnityEngine;

public class DelayDash : MonoBehaviour
{

    public Transform player;
    public float posX, posY;
    public float vida;
    float cont;
    Renderer render;

    void Start(){
        render = GetComponent<Renderer>();
    }

    void FixedUpdate()
    {
        render.material.SetFloat("_Cutoff", 1);
        
        transform.position = new Vector3(player.position.x + posX, player.position.y + posY, transform.position.z);
    }
}
