/*
 * Shows up to as many quests as there are text slots, reading them from the Objetivos found at
 * Start, and lets the player claim a completed one. Refresh first makes Objetivos sync its quests
 * with the saved progress, then fills each slot; Click pays the bonus, swaps the quest and
 * redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjetivosMenu : MonoBehaviour
{
    public Text[] textos;
    public Image[] progress;
    public GameObject[] completo;
    public Premio premio; // Referência ao script do premio
    Objetivos objetivos;

    void Start()
    {
        objetivos = FindObjectOfType<Objetivos>();
    }

    public void Refresh()
    {
        objetivos.Refresh();

        for (int i = 0; i < textos.Length; i++)
        {
            // When there are fewer active quests than slots, the index throws and the catch blanks
            // that slot instead.
            try
            {
                textos[i].text = objetivos.activeQuests[i].description;
                // Fill fraction, e.g. valor 3 of maxValor 6 gives 0.5; a quest at or past its
                // maximum reaches 1.
                float valor = objetivos.activeQuests[i].valor / objetivos.activeQuests[i].maxValor;
                progress[i].fillAmount = valor;

                if (valor >= 1)
                {
                    completo[i].SetActive(true);
                }
            }
            catch
            {
                textos[i].text = string.Empty;
                progress[i].fillAmount = 0;
                completo[i].SetActive(false);
            }
        }
    }

    public void Click(int index)
    {
        try
        {
            if(objetivos.activeQuests[index].concluido)
            {
                // The bonus is read before FinishQuest, because FinishQuest removes this quest
                // from activeQuests.
                premio.Refresh(objetivos.activeQuests[index].bonus); //atualiza o premio em barras na tela 
                objetivos.FinishQuest(index);
                completo[index].SetActive(false);
                Refresh();
            }
        }
        catch { }
    }
}
