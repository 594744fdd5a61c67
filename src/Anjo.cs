/*
 * Makes this object trail the player at a fixed offset, easing each axis separately with
 * SmoothDamp, and faces it opposite to the player's horizontal scale.
 */
using UnityEngine;

public class Anjo : MonoBehaviour
{
    private Vector2 velocity;
    public float delayX, delayY, positionX, positionY;
    public Transform player;

	void Start()
	{
	}

	private void FixedUpdate()
	{
        float PosX = Mathf.SmoothDamp(transform.position.x, player.position.x + positionX, ref velocity.x, delayX);
        float PosY = Mathf.SmoothDamp(transform.position.y, player.position.y + positionY, ref velocity.y, delayY);

        transform.position = new Vector3(PosX, PosY, transform.position.z);
        transform.localScale = new Vector2(-player.localScale.x, transform.localScale.y);
	}
}
