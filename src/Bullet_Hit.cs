/*
 * Spawns the shotHit effect at every point where this object's particles collided with the object
 * they hit, reading the collision events into a reused list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bullet_Hit : MonoBehaviour
{
    public GameObject shotHit;

    private ParticleSystem m_particleSystem;
    private List<ParticleCollisionEvent> m_collisionEvent = new List<ParticleCollisionEvent>();

    void Start()
    {
        m_particleSystem = GetComponent<ParticleSystem>();
    }

    void Update()
    {

    }

    void OnParticleCollision(GameObject col)
    {
        // The returned count is how many events were filled for this collision, and it bounds the
        // loop.
        int numCollisionEvents = ParticlePhysicsExtensions.GetCollisionEvents(m_particleSystem, col, m_collisionEvent);

        for (int i = 0; i < numCollisionEvents; i++)
        {
            Vector3 pos = m_collisionEvent[i].intersection;
            Instantiate(shotHit, pos, Quaternion.identity);
        }   
    }
}
