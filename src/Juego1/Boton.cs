/*
 * Tracks whether a UI element is held. Pointer down sets presionado and records Input.touchCount
 * at that moment; pointer up clears both fields.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Juego1
{
    public class Boton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [HideInInspector]
        public bool presionado;
        [HideInInspector]
        public int nTouch;

        public void OnPointerDown(PointerEventData eventData)
        {
            presionado = true;
            nTouch = Input.touchCount;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            presionado = false;
            nTouch = 0;
        }

    }

}
