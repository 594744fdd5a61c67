/*
 * Drives one upgrade entry in the shop list. It shows the entry's next cost and level from the
 * prices array. When tapped, it sends its title, description and cost to the shared Description
 * panel and marks itself as the selected entry among UpgradeMenu's prices. Definir applies the
 * upgrade's stat changes to ManagerScript, following the flags on the sibling Effect component.
 * level runs from 0 to prices.Length, and reaching the length means fully upgraded.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Price : MonoBehaviour
{
    public Button button;
    public Text price;
    public TextMeshProUGUI levelText;
    public string titulo;
    [TextArea(1, 3)]
    public string description;
    /// <summary>
    /// Cost for each level; its Length is also the maximum level.
    /// </summary>
    public int[] prices;
    public int level;
    UpgradeMenu upgrade;
    Description info;
    ManagerScript manager;

    [HideInInspector]
    public Animator anim;
    Effect effect;

    // Start is called before the first frame update
    void Start()
    {
        manager = FindObjectOfType<ManagerScript>();
        upgrade = FindObjectOfType<UpgradeMenu>();
        info = FindObjectOfType<Description>();
        anim = GetComponent<Animator>();
        effect = GetComponent<Effect>();
        RefreshItem();
        // The button state is read from the label text, so this check must come after RefreshItem.
        if (price.text == "Max") button.enabled = false; 
    }

    public void RefreshItem()
    {
        // Example: prices {100,200,400} with level 1 give "200" and "1/3", and level 3 gives "Max"
        // and "3/3". A level above prices.Length would index past the array.
        price.text = level == prices.Length ? "Max" : prices[level].ToString();
        levelText.text = level.ToString() + "/" + prices.Length.ToString();

    }

    /// <summary>
    /// Sets the same labels as RefreshItem, then updates the Description panel and enables or
    /// disables the button from the new label.
    /// </summary>
    public void Refresh()
    {
        price.text = level == prices.Length ? "Max" : prices[level].ToString();
        levelText.text = level.ToString() + "/" + prices.Length.ToString();

        info.Refresh(titulo, description, price.text, level , prices.Length);
        button.enabled = price.text != "Max";
    }


    public void Click()
    {
        
        FindObjectOfType<AudioManager>().Play("Click");
        
        info.Refresh(titulo, description, price.text, level , prices.Length);

        // Every entry in upgrade.prices must already have set anim in its Start for this loop to
        // run.
        foreach (Price a in upgrade.prices) a.anim.SetBool("Click", false);
        anim.SetBool("Click", true);
    }

    public void Definir()
    {
        // Each flag is checked on its own, so one Effect can change several manager values at
        // once.
        if(effect.framerate) manager.framerate -= 0.01f;
        if(effect.dashtime) manager.dashPressTime += 0.05f;
        if(effect.dashcooldown) manager.dashCooldown -= 0.1f;
        if(effect.maxbalas) manager.maxBalas ++;
        if(effect.icedamage) manager.addicedamage += 0.2f;
        if(effect.firedamage) manager.addfiredamage += 0.2f;
        if(effect.icemaxbullets) manager.iceMaxBullet ++;
        if(effect.firemaxbullets) manager.fireMaxBullet ++;
        if(effect.rechargebullets) manager.recarregarBalas -= 0.15f;
        if(effect.icechance) manager.icechance ++;
        if(effect.firechance) manager.firechance ++;
        if(effect.dashninja) manager.dashninja ++;
        if(effect.collect) manager.CollectRadiusDefine(1.5f);
        if(effect.especialbar) manager.especialbar ++;
        if(effect.especialtime) manager.especialtime += 0.05f;
        if(effect.clique)  manager.clique = true;
        // A buster of 0 means none; values from 1 up map to AddBuster index buster-1, so 2 calls
        // AddBuster(1).
        if(effect.buster >= 1)  manager.AddBuster(effect.buster-1);
        if(effect.heart)  manager.AddMaxVida();
    }
            
}
