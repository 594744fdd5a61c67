/*
 * Shows a reward popup with its amount, plays an impact sound, and adds the amount to both the
 * quest bonus and the manager's coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class Premio : MonoBehaviour {

    public Text text;

    public void Refresh(int valor) {

        FindObjectOfType<AudioManager>().Play("Impact");

        // If the popup is already showing, its animation replays from the start for the new
        // reward.
        if (gameObject.activeSelf){
            GetComponent<Animator>().Play("Premio", -1, 0);
        }

        gameObject.SetActive(true);
        text.text = valor.ToString();
        Save.questBonus += valor;
        FindObjectOfType<ManagerScript>().AddMoedas(valor);
    }

    public void Dispose() {
        gameObject.SetActive(false);
    }
}
