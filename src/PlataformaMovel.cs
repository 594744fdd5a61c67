using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//precisa do gameobject filho caso tenha colisor na plataforma, não pode ser pai, somente filho
public class PlataformaMovel : MonoBehaviour
{
    public Transform[] positions;
    public float speed;

    /// <summary>
    /// Runs as a coroutine for the object's lifetime, visiting positions in order and wrapping back
    /// to the first.
    /// </summary>
    IEnumerator Start()
    {
        while (true)
        {
            foreach (var position in positions)
            {
                yield return Repeating(position);
            }
        }
    }

    IEnumerator Repeating(Transform target)
    {
        while (transform.position != target.position)
        {
            // Moves at most speed units per second and lands exactly on the target, which ends the
            // loop.
            transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
            yield return null;
        }
    }
}
