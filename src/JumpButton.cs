using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen fire button; Player fires while pressed is set and clears it after a single shot.
/// </summary>
public class JumpButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [HideInInspector]
    public bool pressed;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressed = false;
    }
}
