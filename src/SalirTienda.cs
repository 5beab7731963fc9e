/*
 * Closes the shop through the TiendaPrefab three parents up the hierarchy.
 */
using UnityEngine;

public class SalirTienda : MonoBehaviour
{
    public void Salir()
    {
        transform.parent.parent.parent.GetComponent<TiendaPrefab>().DesactivarTienda();
    }
}
