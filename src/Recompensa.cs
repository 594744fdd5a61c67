/*
 * Rolls and grants a single reward shown on a UI card. Refresh either honours a pending item left
 * in manager.gatinhoItemInflict or draws a random prize. It stores the prize name in premio and
 * the amount in valor, and updates the image and labels. TakeRecompensa then applies whatever
 * premio names, so Refresh must run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Recompensa : MonoBehaviour
{
    public Image imagem;
    public Text text;
    public Text info;
    /// <summary>
    /// Refresh indexes these from 0 to 8, so at least nine sprites are needed.
    /// </summary>
    public Sprite [] sprites;

    string premio;
    int valor;

    ManagerScript manager;

    void Awake()
    {
        manager = FindObjectOfType<ManagerScript>();
    }

    public void Refresh()
    {
        premio = String.Empty;
        info.text = String.Empty;
        // Default amount for prizes that do not roll their own; only the Moedas and Orb cases read
        // valor.
        valor = 1;

        if(manager.gatinhoItemInflict != String.Empty)
        {
            if(manager.gatinhoItemInflict == "Amarelo") Definir("Amarelo" , "+ 1" , sprites[5]);
            // Any other non-empty value is cleared without calling Definir. That leaves premio
            // empty, so TakeRecompensa applies nothing.
            manager.gatinhoItemInflict = String.Empty;
        }

        else
        {
            // The int Range excludes its max, so sorteio is 1 to 99. With these strict bounds: Orb
            // covers 11 to 29 (19 values), Rubi only 31, Gatinho 33 to 37, Vida 41 to 49, Infinity
            // 51 to 54, Clique 56 to 59 and VidaExtra 61 to 64. The other 53 values, including 30,
            // 32 and 38 to 40, give Moedas.
            int sorteio = UnityEngine.Random.Range(1,100);
            if(sorteio > 10 && sorteio < 30)
            {
                // Orb amount from 10 to 49.
                valor = UnityEngine.Random.Range( 10 , 50);
                Definir("Orb" , "+ " + valor.ToString() , sprites[1]);
            }
            
            else if(sorteio > 30 && sorteio < 32) Definir("Rubi" , "+ 1" , sprites[2]);

            else if(sorteio > 32 && sorteio < 38) Definir("Gatinho" , "+ 1" , sprites[3]);

            else if(sorteio > 40 && sorteio < 50) Definir("Vida" , "+ 1" , sprites[4]);

            else if(sorteio > 50 && sorteio < 55)
            {
                Definir("Infinity" , "tiros infinitos" , sprites[6]);
                info.text = "Ual, sem limite de balas por alguns segundos! É disso que eu preciso.";
            }
            else if(sorteio > 55 && sorteio < 60)
            {
                Definir("Clique" , "1 clique" , sprites[7]);
                info.text = "Segure o SHOT para atirar sem parar por alguns segundos.";
            }
            else if(sorteio > 60 && sorteio < 65)
            {
                Definir("VidaExtra" , "vida extra" , sprites[8]);
                info.text = "Use para Lent lançar corações extras durante alguns segundos.";
            }
            else
            {
                // Coin amount from 30 to 99.
                valor = UnityEngine.Random.Range( 30 , 100);
                Definir("Moedas" , "+ " + valor.ToString() , sprites[0]);
            }
        }
    }

    void Definir(string name, string texto , Sprite sprite)
    {
        premio = name;
        text.text = texto;
        imagem.sprite = sprite;
    }

    public void TakeRecompensa()
    {
        switch (premio)
        {
            case "Moedas":
                manager.AddMoedas(valor);
                try{
                FindObjectOfType<MoedasBox>().Refresh(manager.moedas);
                }catch{}
                break;
            
            case "Orb":
                manager.BonusAdd(valor);
                break;
            
            case "Rubi":
                manager.rubi ++;
                try{
                FindObjectOfType<RubiBox>().Refresh(manager.rubi);
                }catch{}
                break;
            
            case "Gatinho":
                FindObjectOfType<Gatinho>().maisGatinhos ++;
                break;
            
            case "Vida":
                manager.LifeIncrease(1);
                break;
            
            case "Amarelo":
                manager.yellowHeart ++;
                try{
                FindObjectOfType<YellowBox>().Refresh(manager.yellowHeart);
                }catch{}
                break;
            
            case "Infinity":
                // Buster indexes 0, 1 and 2 match the Infinity, Clique and VidaExtra prizes;
                // Price.Definir reaches the same indexes through effect.buster minus 1.
                manager.AddBuster(0);
                break;
            
            case "Clique":
                manager.AddBuster(1);
                break;
            
            case "VidaExtra":
                manager.AddBuster(2);
                break;
        }
    }
}
