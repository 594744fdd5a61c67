/*
 * Drops items on death: for each entry it spawns that many copies at spawner and flings each with
 * a random impulse.
 */
using UnityEngine;

public class Enemy_Popup : MonoBehaviour {

    public Itens_Popup[] itens;
    public Transform spawner;

    public void SpawnerItem() {
        foreach (Itens_Popup item in itens) {
            float qtd = item.qtd;
            // Above 1, the count is drawn between half of qtd and qtd.
            if (item.qtd > 1) {
                qtd = Random.Range((item.qtd / 2), item.qtd);
            }
            for (int i = 0; i < qtd; i++) {
                Rigidbody2D itemCopy = Instantiate(item.item, spawner.position, Quaternion.identity);
                itemCopy.AddForce(new Vector2(Random.Range(-15, 16), Random.Range(10, 20)), ForceMode2D.Impulse);
            }
        }
    }
}
