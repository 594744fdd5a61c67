/*
 * Fills a shop item's description panel. It sets the title, text and price, derives a ruby price
 * from the numeric price, refreshes the level display and chooses which purchase buttons to show.
 */
using UnityEngine;
using UnityEngine.UI;

public class Description : MonoBehaviour
{
    public GameObject comprarButton, maxButton, rubiButton, heartButton;
    public Text titulo, info, price, rubi;
    [HideInInspector]public int rubiprice;
    public Level level;

    public void Refresh(string m_titulo, string m_description, string m_price, int m_level, int m_maxLevel)
    {
        comprarButton.SetActive(false);
        maxButton.SetActive(false);
        rubiButton.SetActive(false);
        heartButton.SetActive(false);

        titulo.text = m_titulo;
        info.text = m_description;
        price.text = m_price;

        // A non-numeric price such as Max makes TryParse yield 0, which falls in the first band
        // and costs 1 ruby.
        int.TryParse(m_price, out rubiprice);

        // The bands are: up to 300 costs 1 ruby, up to 1000 costs 2, and above that costs 3. For
        // example, a price of 750 gives 2.
        if(rubiprice <= 300)
        {
            rubiprice = 1;
        }else if(rubiprice <= 1000)
        {
            rubiprice = 2;
        }else if(rubiprice > 1000)
        {
            rubiprice = 3;
        }

        rubi.text = "Por " + rubiprice + " Rubi" + (rubiprice > 1 ? "s" : string.Empty);

        level.Refresh(m_level, m_maxLevel);

        // A price of 3 shows only the heart button. Any other price except 0 shows the buy and
        // ruby buttons, so Max shows those as well as the max button.
        if(m_price != "0"){
            if(m_price == "3"){
                heartButton.SetActive(true);
            }else{
                comprarButton.SetActive(true);
                rubiButton.SetActive(true);
            }
        }
        if(m_price == "Max"){
            maxButton.SetActive(true);
        }
    }

}
