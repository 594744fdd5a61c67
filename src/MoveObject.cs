/*
 * Moves its object every frame along move times speed, scaled by frame time so the speed holds at
 * any frame rate.
 */
using UnityEngine;

public class MoveObject : MonoBehaviour
{

    public Vector3 move;
    public float speed = 3;

    void Update()
    {
        transform.Translate(move * speed * Time.deltaTime);
    }
}
