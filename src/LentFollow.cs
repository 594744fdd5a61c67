/*
 * Trails the object tagged Player each physics step: SmoothDamp eases x and y toward it with a
 * smooth time of 0.5, keeping each axis's current speed in velocity between steps.
 */
using UnityEngine;

public class LentFollow : MonoBehaviour
{	
	Vector2 velocity;

	private Transform target;
	private float delayX=0.5f;
	private float delayY=0.5f;
    void Start()
    {
    	target=GameObject.FindGameObjectWithTag("Player").GetComponent<RectTransform>();
    }

    void FixedUpdate()
    {
        float x = Mathf.SmoothDamp (transform.position.x, target.position.x, ref velocity.x, delayX);
        float y = Mathf.SmoothDamp (transform.position.y, target.position.y, ref velocity.y, delayY);
        
		// With a player x scale of 1 the follower sits 0.0625 to the left; a negative scale puts
		// it to the right instead.
		x = x - (target.localScale.x/16);
		y = y + 0.02f;
		transform.position = new Vector3 (x,y,transform.position.z);
		transform.localScale=target.localScale;
    }
}
