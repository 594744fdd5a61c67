/*
 * Holds the bullet types and the selected one. Releasing Z or pressing the button toggles between
 * fire and ice, and every selection asks ManagerScript to recharge bullets.
 */
using UnityEngine;

public class ShotBox : MonoBehaviour
{
    public Shots[] shots;

    [HideInInspector]
    public Shots selectBullet;

    ManagerScript manager;

    // Start is called before the first frame update
    void Start()
    {
        manager = FindObjectOfType<ManagerScript>();
        selectBullet = shots[0];
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Z))
        {
            Click();
        }
    }

    public void Click()
    {
        FindObjectOfType<AudioManager>().Play("Switch");

        // Dispatch reads the Shots.index field, so shots[0] and shots[1] need index 0 and 1 for
        // the toggle to alternate. With another index selected, as after LightSelect, Click only
        // plays the sound.
        if(selectBullet.index == 0) FireSelect();
        else if(selectBullet.index == 1) IceSelect();
    }

    public void FireSelect()
    {
        selectBullet = shots[1];
        manager.RechargeBullet();
    }

    public void IceSelect()
    {
        selectBullet = shots[0];
        manager.RechargeBullet();
    }

    public void LightSelect()
    {
        selectBullet = shots[2];
        manager.RechargeBullet();
    }

    
}
