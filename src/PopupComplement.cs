/*
 * Replaces the first item of the Enemy_Popup on the same object with an entry from its own list,
 * picked by index.
 */
using UnityEngine;

public class PopupComplement : MonoBehaviour {

    public Itens_Popup[] itens;
    Enemy_Popup popup;

	// Use this for initialization
	void Start () {
        popup = GetComponent<Enemy_Popup>();
	}

    void ModificItemPopup(int valor) {

        // Nothing changes when the chosen entry or the popup's first slot is null.
        if(itens[valor] != null && popup.itens[0] != null) {
            popup.itens[0] = itens[valor];
        }
    }
	
}
