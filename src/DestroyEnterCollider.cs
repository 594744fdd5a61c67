/*
 * Destroys any object whose collider enters this trigger, whatever its tag.
 */
using UnityEngine;

public class DestroyEnterCollider : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D col)
	{
		Destroy(col.gameObject);
	}
}
