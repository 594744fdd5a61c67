/*
 * While the static isCooldown flag is set, fills the cooldown image a little each frame. When the
 * fill reaches 1, it empties the image, clears the flag and hides the background.
 */
using UnityEngine;
using UnityEngine.UI;

public class DashDelay : MonoBehaviour
{

    public Image imageCooldown;
    public static bool isCooldown = false;
    public GameObject background;
    public Transform player;

    ManagerScript manager;

    void Start()
    {
        manager = FindObjectOfType<ManagerScript>();
    }

    void Update()
    {
        if(isCooldown){
            // Mirrors the image horizontally to match the sign of the player's x scale.
            imageCooldown.transform.localScale = new Vector3(1f * player.localScale.x, 1, 1);
            background.SetActive(true);
            
            if(manager.dashsemcooldown){
                // At 2.5 per second, the no-cooldown option fills the bar in 0.4 seconds.
                imageCooldown.fillAmount += 2.5f * Time.deltaTime;
            }else{
                // With a dashCooldown of 2, the fill grows by 0.5 per second and the bar fills in
                // 2 seconds.
                imageCooldown.fillAmount += 1f/manager.dashCooldown * Time.deltaTime;
            }
            if(imageCooldown.fillAmount >= 1){
                imageCooldown.fillAmount = 0;
                isCooldown = false;
                background.SetActive(false);
            }
        }
    }
}
