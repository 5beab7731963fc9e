using UnityEngine;

/// <summary>
/// On the player: the point where a picked-up object is held, and the object held there.
/// </summary>
public class AgarrarItems : MonoBehaviour
{
    // Punto de la mano donde se lleva el objeto
    public Transform Ruta;
    // Objeto que se lleva ahora, null si ninguno
    public GameObject CacheObjeto;
}
