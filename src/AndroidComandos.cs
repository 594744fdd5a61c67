/*
 * Finds the scene's touch controls once at start and exposes them through static fields so other
 * scripts can read them.
 */
using UnityEngine;

public class AndroidComandos : MonoBehaviour
{
	public static Joystick joystick;
	public static ActionButton actionButton;
	public static JumpButton jumpButton;
	public static DashButton dashButton;
	void Start()
	{
		joystick = FindObjectOfType<Joystick>();
		actionButton = FindObjectOfType<ActionButton>();
		jumpButton = FindObjectOfType<JumpButton>();
		dashButton = FindObjectOfType<DashButton>();
	}

	// Update is called once per frame
	void Update()
	{

	}
}
