/*
 * Each physics step turns this object's right axis toward target and, when follow is set, moves it
 * onto follow's position after aiming.
 */
using UnityEngine;

public class RotateSmooth : MonoBehaviour
{
    public Transform target;
    public Transform follow;

    void FixedUpdate()
    {

        
            transform.right = target.position - transform.position;
        

        if(follow != null )
        {
            transform.position = follow.position;
        }
       
    }
}
