/*
 * Hides the linked object at start and shows it again once a collider tagged Radar enters this
 * trigger.
 */
using UnityEngine;

public class AutoActive : MonoBehaviour
{
	public GameObject objActive;
	void Start () {
		if (objActive != null) {
			objActive.SetActive(false);
		}
	}
	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == "Radar") {
			if (objActive != null){
				objActive.SetActive(true);
			}
		}
	}
}
