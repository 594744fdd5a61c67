/*
 * One buster slot. Refresh shows the icon for a buster index, Click switches on the matching
 * ManagerScript flag, and Update drains a meter from 1 to 0 over manager.bustertime seconds. Then
 * FinalizeEffect clears the flag, empties the slot and refills it from the manager's list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BusterItem : MonoBehaviour
{
    public GameObject[] itens;
    public Image imagem;
    public TextMeshProUGUI text;

    [HideInInspector]
    public bool equiped;

    [HideInInspector]
    public int equipedIndex;

    [HideInInspector]
    public bool utilizou;

    ManagerScript manager;
    float delay = 0;

    private void Start()
    {
        manager = FindObjectOfType<ManagerScript>();
    }

    private void Update()
    {
        if(delay > 0)
            delay -= Time.deltaTime / manager.bustertime;

        if (utilizou)
        {
            imagem.fillAmount = delay;
            text.text = (delay * 100).ToString("F0");

            if (delay <= 0)
                FinalizeEffect();
        }
    }

    public void Refresh(int index)
    {
        for (int i = 0; i < itens.Length; i++)
        {
            itens[i].SetActive(false);
        }
        
        itens[index].SetActive(true);

        equiped = true;
        // Stored one-based and reset to 0 when the slot empties. FinalizeEffect and RemoveEffect
        // subtract 1 to recover the index.
        equipedIndex = index + 1;
    }

    public void Click()
    {
        // Clicks while the slot is empty or an effect is running are ignored, so holding the key
        // triggers the buster only once.
        if (!equiped || utilizou) return;

        switch (equipedIndex)
        {
            case 1:
                manager.busterinfinity = true;
                delay = 1;
                imagem.gameObject.SetActive(true);
                utilizou = true;
                manager.RechargeBullet();
                break;
            case 2:
                manager.busterclique = true;
                delay = 1;
                imagem.gameObject.SetActive(true);
                utilizou = true;
                break;
            case 3:
                manager.bustervidaextra = true;
                delay = 1;
                imagem.gameObject.SetActive(true);
                utilizou = true;
                break;
        }
    }

    public void FinalizeEffect()
    {
        switch (equipedIndex)
        {
            case 1:
                manager.busterinfinity = false;
                break;
            case 2:
                manager.busterclique = false;
                break;
            case 3:
                manager.bustervidaextra = false;
                break;
        }

        itens[equipedIndex - 1].SetActive(false);
        imagem.gameObject.SetActive(false);
        equiped = false;
        utilizou = false;


        if (manager.busters.Contains(equipedIndex - 1))
            manager.busters.Remove(equipedIndex - 1);
        
        equipedIndex = 0;

        // The slot is refilled from the second entry of the remaining list, and only when at least
        // two entries remain.
        if (manager.busters.Count > 1)
            Refresh(manager.busters[1]);
    }

    public void RemoveEffect()
    {
        if (manager.busters.Contains(equipedIndex - 1))
            manager.busters.Remove(equipedIndex - 1);
    }
}
