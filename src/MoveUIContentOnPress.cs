/*
 * Gives a UI element a pressed look by shifting its direct children 5 units down their local y
 * axis while the pointer is both held and over it, and back when either stops.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoveUIContentOnPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler {
    const float MoveDistance = -5;

    bool _wasPressed;
    bool _isDown;
    bool _isOver; 

    void Update() {
        bool pressed = _isDown && _isOver;

        // Comparing with the previous frame moves the content once per change: pressing, dragging
        // out, then back in moves it down, up, then down.
        if (pressed && !_wasPressed) {
            foreach (Transform tr in transform) {
                tr.Translate(0.0f, MoveDistance, 0.0f);
            }
        }

        if (!pressed && _wasPressed) {
            foreach (Transform tr in transform) {
                tr.Translate(0.0f, -MoveDistance, 0.0f);
            }
        }

        _wasPressed = pressed;
    }

    public void OnPointerDown(PointerEventData eventData) {        
        _isDown = true;      
    }

    public void OnPointerUp(PointerEventData eventData) {
        _isDown = false;        
    }

    public void OnPointerEnter(PointerEventData eventData) {
        _isOver = true;        
    }

    public void OnPointerExit(PointerEventData eventData) {
        _isOver = false;        
    }

}
