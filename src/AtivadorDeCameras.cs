/*
 * When the player leaves this trigger, enables the camera if the player faces the configured
 * direction, otherwise disables it unless oneShot is set.
 */
using UnityEngine;

public class AtivadorDeCameras : MonoBehaviour
{
	[Tooltip("Camera que vai ser ativada quando o player passar sobre o Collider.")]
	public GameObject m_camera;
	[Tooltip("Vai trocar de camera apenas 1 vez depois o objeto vai ser destruído.")]
	public bool oneShot;
	[Tooltip("Para ativar a camera o player vai esta indo para direita? Se for para a esquerda deixar desmarcado.")]
	public bool direita = true;

	void OnTriggerExit2D(Collider2D col)
	{
		if (col.tag == "Player") {
            bool boolDirection = col.gameObject.GetComponent<Player>().viradoParaDireita;
			// Matches when facing right with direita set, or facing left with it cleared.
			if (boolDirection && direita || !boolDirection && !direita) {
                m_camera.SetActive(true);

				if (oneShot) {
					Destroy(gameObject, 2.0f);
				} 
			} else if (!oneShot){
				m_camera.SetActive(false);
			}
		}
	}
}
