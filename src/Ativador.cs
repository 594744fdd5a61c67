/*
 * On player contact, activates or toggles each listed object, skipping null entries, then destroys
 * itself if destroy is set.
 */
using UnityEngine;

public class Ativador : MonoBehaviour
{
	[Tooltip("Ativa ou desativa os objetos, deixando ao contrário do que está no momento.")]
	public GameObject[] actives;
	[Tooltip("Só ativa os objetos, não vai desativar mesmo se já tiver ativo.")]
	public bool onlyActive;
	[Tooltip("Vai destruir este objeto após?")]
	public bool destroy = true;

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "Player") {
			if (actives != null) {
				foreach (var active in actives) {
					if (active != null) {
						if (onlyActive) {
							active.SetActive(true);
						} else {
							// Toggling flips the current activeSelf, so repeated triggers
							// alternate the object's state.
							active.SetActive(!active.activeSelf);
						}
					}
				}
			}
			if (destroy) {
				Destroy(gameObject);
			}	
		}
	}
}
