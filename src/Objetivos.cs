using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton that keeps its object across scene loads. activeQuests holds at most three quests that
/// are neither null nor listed in SaveQuests.concluidas.
/// </summary>
public class Objetivos : MonoBehaviour
{
    public Quests[] quests;
    public static Objetivos instance;
    [HideInInspector]
    public List<Quests> activeQuests = new List<Quests>();


    private void Awake()
    {
        //método singleton: somente uma instância dessa classe será permitida
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject); //não destruir o objeto antigo quando troca de cena
    }

    public void Start()
    {
        //equipa as quests
        activeQuests.Clear();

        for (int i = 0; i < quests.Length; i++)
        {
            // Quests are tracked by array index in SaveQuests.concluidas, so reordering the quests
            // array changes which quests count as finished.
            if (quests[i] != null && !SaveQuests.concluidas.Contains(i))
            {
                activeQuests.Add(quests[i]);
            }

            // Stops at three. If fewer than three eligible quests remain, the list stays shorter.
            if (activeQuests.Count == 3)
            {
                break;
            }
        }
    }

    public void Refresh()
    {
        //atualiza os objetivos com as informações salvas
        foreach (var item in activeQuests)
        {
            if (SaveQuests.valores.ContainsKey(item.titulo))
            {
                item.valor = SaveQuests.valores[item.titulo];

                if (item.valor >= item.maxValor)
                {
                    item.concluido = true;
                }
            }
        }

        // Values are read before the clear, and only active quest titles are written back. Saved
        // progress for any other title is dropped, and the (int) cast truncates, so 2.7 is saved
        // as 2.
        SaveQuests.valores.Clear();

        foreach (var item in activeQuests)
        {
            SaveQuests.QuestAddFixed(item.titulo, (int)item.valor);
        }
    }

    public void FinishQuest(int index)
    {
        // The saved value is removed with the quest, so a later quest with the same title starts
        // from its own valor.
        SaveQuests.valores.Remove(activeQuests[index].titulo);
        activeQuests.RemoveAt(index);

        //coloca uma nova quest da lista caso o jogador já tenha concluído completado a antiga
        for (int i = 0; i < quests.Length; i++)
        {
            if (activeQuests.Contains(quests[i])) continue;
            
            if (quests[i] != null)
            {
                //adiciona na lista de concluidas para não voltar caso o jogador desative o modo de jogo
                if (quests[i].concluido && !SaveQuests.concluidas.Contains(i))
                {
                    SaveQuests.concluidas.Add(i);
                }

                //coloca nova quests caso não esteja concluida ainda
                if (!quests[i].concluido && !SaveQuests.concluidas.Contains(i))
                {
                    // Inserting at the same index keeps the replacement in the slot the player
                    // just clicked. If nothing qualifies, the list shrinks by one.
                    activeQuests.Insert(index, quests[i]);
                    break;
                }
            }
        }


        Refresh(); //Atualiza os objetivos depois das mudanças

    }

}
public class SaveQuests
{
    public static Dictionary<string, int> valores = new Dictionary<string, int>();
    public static List<int> concluidas = new List<int>();

    /// <summary>
    /// QuestAdd accumulates onto the stored count. QuestAddFixed overwrites it. GetValue returns -1
    /// for an unknown name.
    /// </summary>
    public static void QuestAdd(string name, int qtd = 1)
    {
        if (valores.ContainsKey(name))
        {
            valores[name] += qtd;
        }
        else
        {
            valores.Add(name, qtd);
        }
    }

    public static void QuestAddFixed(string name, int qtd = 1)
    {
        if (valores.ContainsKey(name))
        {
            valores[name] = qtd;
        }
        else
        {
            valores.Add(name, qtd);
        }
    }

    public static int GetValue(string name)
    {
        return valores.ContainsKey(name) ? valores[name] : -1;
    }
}
