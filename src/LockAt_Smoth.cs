/*
 * Aims this object's right axis at the Player each physics step unless stop is set. The lerped
 * point lies on the line to the Player, so the direction is the same as aiming straight at it.
 */
using UnityEngine;

public class LockAt_Smoth : MonoBehaviour
{
    Transform target;
    public bool stop;
    public float delay =20f;
    Vector3 temp;
    
    Vector2 velocity;

    void Start()
    {
        target=GameObject.FindGameObjectWithTag("Player").transform;
        stop=false;
    }

    void FixedUpdate()
    {
        if(stop)
        {
            return;
        }
        
        temp=Vector3.Lerp(transform.position,target.position,Time.deltaTime*5);
        transform.right=temp-transform.position;
    }
    void AtivarLockAt()
    {
        stop=false;
    }
}
