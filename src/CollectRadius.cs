using UnityEngine;

public class CollectRadius : MonoBehaviour
{
    CircleCollider2D m_collider;

    void Start()
    {
        m_collider = GetComponent<CircleCollider2D>();
        // The magnet is bought in the menu's shop.
        Definir(Buy.radiuscollect);
    }

    /// <summary>
    /// Needs Start to have run first, since m_collider is assigned there.
    /// </summary>
    public void Definir(float radius)
    {
        m_collider.radius = radius;
    }
}
