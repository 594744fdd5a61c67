/*
 * Redraws a row of level icons: every image is reset to the empty sprite and hidden, then the
 * first maxlevel are shown, and the first level of those get the full sprite.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
    public Image[] vazio;
    public Image full;
    public Image m_null;
	
	public void Refresh(int level,int maxlevel)
	{
        foreach (Image img in vazio)
        {
            img.sprite = m_null.sprite;
            img.gameObject.SetActive(false);
        }
        // The cap is 42, so vazio needs at least min(maxlevel, 42) entries or the loop below goes
        // out of range.
        if(maxlevel>42)
        {
            maxlevel=42;
        }
        for(int i=0;i<maxlevel;i++)
        {
            vazio[i].gameObject.SetActive(true);
            if (i<level)
            {
                vazio[i].sprite = full.sprite;
            }
        }

    }
}
