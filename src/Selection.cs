/*
 * Upgrade menu entry whose level cap grows in steps of 3. Start and Refresh keep maxlevel above
 * level and set recompensa when a step is reached. Click shows the entry in the Description panel,
 * highlights it among upgrade.selections and passes its index to UpgradeMenu.ReplaceList.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Selection : MonoBehaviour
{
    

    public string titulo;
    [TextArea(1, 3)]
    public string description;
    public int level;
    int maxlevel;
    [HideInInspector]
    public bool recompensa;

    public TextMeshProUGUI levelText;
    UpgradeMenu upgrade;
    [HideInInspector]
    public Animator anim;
    Description info;

    void Awake()
    {
        upgrade = FindObjectOfType<UpgradeMenu>();
        info = FindObjectOfType<Description>();
        anim = GetComponent<Animator>();
    }
    void Start()
    {
        while( level >= maxlevel) maxlevel += 3;

        info.Refresh(titulo, description, "0" ,level , maxlevel);
        Refresh();
       
    }

    public void Refresh()
    {
        recompensa = false;

        // Raises the cap by one step only, so each call reports at most one reached step through
        // recompensa.
        if(level >= maxlevel)
        {
            maxlevel += 3; 
            recompensa = true;
        }

        levelText.text = level.ToString() + "/" + maxlevel;
    }


    public void Click(int index)
    {
        
        FindObjectOfType<AudioManager>().Play("Click");

        info.Refresh(titulo, description , "0" , level , maxlevel);

        foreach (Selection a in upgrade.selections) a.anim.SetBool("Click", false);
        anim.SetBool("Click", true);


        upgrade.ReplaceList(index);

    }
}
