/*
 * Shows the muzzle particle effect that matches the currently selected shot, switching only when
 * the selection changes.
 */
using UnityEngine;

public class Arma : MonoBehaviour
{
	[Tooltip("Efeitos de partículas na ponta da arma dependendo do tipo do tiro.")]
	public GameObject[] shotsParticles;
	ShotBox shot;
	Shots shotSelect;
	void Start ()
	{
		shot = FindObjectOfType<ShotBox>();
	}
	void Update ()
	{
		if (shotSelect == shot.selectBullet) {
			return;
		}

		for (int i = 0; i < shotsParticles.Length; i++) {
			shotsParticles[i].SetActive(false);
		}
		// selectBullet.index must be a valid position in shotsParticles.
		shotsParticles[shot.selectBullet.index].SetActive(true);

		shotSelect = shot.selectBullet;
	}
}
