/*
 * Each frame, writes the cooldown image's fill amount as text with one decimal, so 0.46 shows as
 * 0.5. The text is left empty when the fill is exactly zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class DashCooldownText : MonoBehaviour
{

    public Image imageCooldown;
    Text text;

    void Awake()
    {
        text = GetComponent<Text>();   
    }

    void Update()
    {
        if(imageCooldown.fillAmount == 0){
            text.text = string.Empty; 
        }else{
            text.text = imageCooldown.fillAmount.ToString("F1");
        }    
    }
}
