// Stand-in for the asset-store on-screen Joystick: Horizontal and Vertical are the dragged
// pointer's offset from the joystick, divided by its radius, at most 1 in length; 0 after release.
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float radius = 100f;
    Vector2 input = Vector2.zero;

    public float Horizontal => input.x;
    public float Vertical => input.y;

    public void OnPointerDown(PointerEventData eventData) => OnDrag(eventData);
    public void OnDrag(PointerEventData eventData)
    {
        Vector2 offset = (eventData.position - (Vector2)transform.position) / radius;
        input = offset.magnitude > 1 ? offset / offset.magnitude : offset;
    }
    public void OnPointerUp(PointerEventData eventData) => input = Vector2.zero;
}
