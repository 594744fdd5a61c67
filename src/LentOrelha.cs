/*
 * Each physics step eases this object's local z angle toward 90 degrees while the Player's axis is
 * nonzero, and toward 20 degrees when it is zero.
 */
using UnityEngine;

public class LentOrelha : MonoBehaviour
{
    private Player player;
    private Vector3 positionOrigin;
    public Vector3 posistionFinish;
    private bool pass;

    void Start()
    {
        player = FindObjectOfType<Player>();
        positionOrigin=transform.localPosition;
    }

    void FixedUpdate()
    {
        if (player.axis != 0f)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so a 0.02 s step covers 0.06
            // of the remaining gap. Lerp works on the raw 0–360 Euler numbers, so from 350 the
            // angle moves down toward 90 rather than wrapping past 0.
            transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, new Vector3(0f, 0f, 90f), Time.deltaTime * 3F);
        }
        else if (player.axis == 0f)
        {
            transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, new Vector3(0f, 0f, 20f), Time.deltaTime * 3F);
        }
    }
    /// <summary>
    /// Each call lerps the local position toward posistionFinish, or back toward the start position
    /// once pass is set. The lerp only approaches its goal, but Vector3 == tolerates a tiny
    /// difference, so pass still flips.
    /// </summary>
    void Animations()
    {
        if(!pass)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, posistionFinish, Time.deltaTime*6);
            if(transform.localPosition==posistionFinish)
            {
                pass=true;
            }
        }
        else if(pass)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, positionOrigin, Time.deltaTime*6);
            if(transform.localPosition==positionOrigin)
            {
                pass=false;
            }
        }  
    }
}
