/*
 * Holds a single window reference that other scripts can read from this component.
 */
using UnityEngine;

public class ImportandoVentana : MonoBehaviour
{
    public GameObject Ventana;
}
