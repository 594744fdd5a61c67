/*
 * Each physics step pins this object to follow plus the pos offset and turns its right axis. It
 * points straight at the Player's selectedTarget when there is one; otherwise it eases its z angle
 * to 350, 220 or 270 degrees as the Player's axis is positive, negative or zero.
 */
using UnityEngine;

public class LentRightArm : MonoBehaviour
{
    public Transform follow;
    public Vector3 pos;

    private Player player;

    void Start()
    {
        player = FindObjectOfType<Player>();
    }

    void FixedUpdate()
    {
        transform.position = follow.position + pos;
        // Whichever branch below runs overwrites this, and the three axis tests between them cover
        // every value except NaN.
        transform.right = Vector3.Lerp(transform.right,follow.position-transform.position, Time.deltaTime);
        if (player.selectedTarget != null)
        {
            transform.right = player.selectedTarget.position - transform.position;
        }
        else if (player.axis > 0f)
        {
            transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(0f, 0f, 350f), Time.deltaTime * 2F);
        }
        else if (player.axis < 0f)
        {
            transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(0f, 0f, 220f), Time.deltaTime * 2F);
        }
        else if (player.axis == 0f)
        {
            transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(0f, 0f, 270f), Time.deltaTime * 2F);
        }
    }
}
