/*
 * Every frame turns this object's right axis toward the object tagged Player, which is looked up
 * once at Start.
 */
using UnityEngine;

public class LockAt_Player : MonoBehaviour
{
    private Transform player;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        transform.right = player.position - transform.position;
    }
}
