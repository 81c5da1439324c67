using UnityEngine;
using UnityEngine.EventSystems;

/**
* On-screen touch stick
*/
public class VirtualJoystick : MonoBehaviour, IDragHandler, IPointerUpHandler {

    // --- Variables --- //
    public float Radius = 100f;                                     // How far the stick can be dragged from its centre
    private Vector2 _offset;                                        // Current drag's offset from the centre

    // Stick follows the drag
    public void OnDrag(PointerEventData eventData) {
        _offset = eventData.position - (Vector2)transform.position;
    }

    // Stick goes back to the centre when released
    public void OnPointerUp(PointerEventData eventData) {
        _offset = Vector2.zero;
    }

    // Offset from the centre in radiuses, no longer than 1
    public Vector2 Interpret() {
        return Vector2.ClampMagnitude(_offset / Radius, 1f);
    }
}
