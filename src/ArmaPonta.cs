/*
 * Tilts the gun tip down and shows smoke while the manager reports no bullets, otherwise eases it
 * back toward level.
 */
using UnityEngine;

public class ArmaPonta : MonoBehaviour
{
	ManagerScript manager;
	Player player;
	public GameObject smoke;

	void Start ()
	{
		manager = FindObjectOfType<ManagerScript>();
	}

	void FixedUpdate ()
	{
		if (manager.semBalas) {
			smoke.SetActive(true);
			transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, new Vector3(0, 0, 290), Time.deltaTime * 8);
		} else {
			float rand = Random.Range(1, 1.2f);
			// Only an exact draw of 1 gives 360; any other value gives 359.
			int value = (rand == 1) ? 360 : 359;
			smoke.SetActive(false);
			transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, new Vector3(0, 0, value), Time.deltaTime * 8);
		}
		
	}
}
