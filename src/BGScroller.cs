/*
 * Scrolls the object by speed each frame, upward while posY is positive and along its right axis
 * while posX is positive, returning it to its Start position once y exceeds posY or x drops below
 * posX.
 */
using UnityEngine;

public class BGScroller : MonoBehaviour
{
    public float speed;
    public float posX;
    public float posY = 27.9f;

    private Vector3 startPos;

    private void Start()
    {
        startPos = transform.position;
    }
    void Update()
    {
        if(posY > 0)
        {
            transform.Translate(new Vector3(0,1,0) * speed * Time.deltaTime);

            if (transform.position.y > posY)
                transform.position = startPos;
        }

        if(posX > 0)
        {
            transform.Translate(new Vector3(1, 0, 0) * speed * Time.deltaTime);

            if (transform.position.x < posX)
                transform.position = startPos;
        }
    }
}
