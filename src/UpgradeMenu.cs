using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Upgrade shop. The Selection tabs switch the list, whose levels the manager keeps in levelList1,
/// 2 and 3 by the item's place in prices; the item chosen with Price.Click is bought with coins,
/// rubies or yellow hearts.
/// </summary>
public class UpgradeMenu : MonoBehaviour
{
    public Price[] prices;
    public Selection[] selections;
    int lista;
    ManagerScript manager;
    Description info;

    void Start()
    {
        manager = FindObjectOfType<ManagerScript>();
        info = FindObjectOfType<Description>();
        ReplaceList(0);
    }

    Dictionary<int, int> Levels()
    {
        return lista == 0 ? manager.levelList1 : lista == 1 ? manager.levelList2 : manager.levelList3;
    }

    public void ReplaceList(int index)
    {
        lista = index;
        Dictionary<int, int> niveis = Levels();
        for (int i = 0; i < prices.Length; i++)
        {
            prices[i].level = niveis.ContainsKey(i) ? niveis[i] : 0;
            prices[i].RefreshItem();
            prices[i].button.enabled = prices[i].price.text != "Max";
        }
    }

    // The chosen item is the one Price.Click left marked.
    Price Escolhido()
    {
        Price item = Array.Find(prices, p => p.anim.GetBool("Click"));
        return item == null || item.price.text == "Max" ? null : item;
    }

    public void Comprar()
    {
        Price item = Escolhido();
        if (item == null || manager.moedas < item.prices[item.level]) return;
        manager.RemoveMoedas(item.prices[item.level]);
        Subir(item);
    }

    public void ComprarRubi()
    {
        Price item = Escolhido();
        if (item == null || manager.rubi < info.rubiprice) return;
        manager.rubi -= info.rubiprice;
        try { FindObjectOfType<RubiBox>().Refresh(manager.rubi); } catch { }
        Subir(item);
    }

    public void ComprarHeart()
    {
        Price item = Escolhido();
        if (item == null || manager.yellowHeart < item.prices[item.level]) return;
        manager.yellowHeart -= item.prices[item.level];
        try { FindObjectOfType<YellowBox>().Refresh(manager.yellowHeart); } catch { }
        Subir(item);
    }

    void Subir(Price item)
    {
        item.level++;
        Levels()[Array.IndexOf(prices, item)] = item.level;
        item.Definir();
        item.Refresh();
        manager.SalvarDados();
        manager.SaveGeral();
    }
}
