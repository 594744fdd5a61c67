/*
 * Tracks whether a pointer is currently held down on this UI element through the pressed flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ActionButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	[HideInInspector] public bool pressed;

	public void OnPointerDown(PointerEventData eventData)
	{
		pressed = true;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
        pressed = false;
	}
}
