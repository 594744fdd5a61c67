/*
 * Each physics step points this object's right axis at the Player and copies the x scale of the
 * first RectTransform found from this object upward onto all three axes. It does nothing while
 * Enemy_Effect's status is "Ice".
 */
using UnityEngine;

public class LockAt_Special : MonoBehaviour
{
    private Transform target;
    private Transform enemy;
    private Enemy_Effect effect;

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        enemy = GetComponentInParent<RectTransform>();
        effect = GetComponentInParent<Enemy_Effect>();
    }

    void FixedUpdate()
    {
        if(effect.status=="Ice")
        {
            return;
        }
        transform.right = target.position - transform.position;
        transform.localScale = new Vector3(enemy.localScale.x, enemy.localScale.x, enemy.localScale.x);
    }
}
