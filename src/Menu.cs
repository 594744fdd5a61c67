/*
 * Calls the pause menu whenever Escape or P is pressed in a frame.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
	public PauseMenu pause;
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.P))
		{
			pause.Pause();
		}
	}
}
