/*
 * Each physics step points this object's right axis at the Player, and keeps its last direction
 * while the parent Enemy_Effect's status is "Ice".
 */
using UnityEngine;

public class LockAt_Ice : MonoBehaviour
{
    Transform target;
    private Enemy_Effect effect;

    void Start()
    {
        target=GameObject.FindGameObjectWithTag("Player").transform;
        effect = GetComponentInParent<Enemy_Effect>();
    }

    void FixedUpdate()
    {
        if(effect.status=="Ice")
        {
            return;
        }
        
        transform.right=target.position-transform.position;
    }
}
