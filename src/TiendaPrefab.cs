/*
 * Spawns the shop window from a prefab under Ruta at Awake. It then toggles between that window
 * and the exit window, so exactly one of them is shown after each call.
 */
using UnityEngine;

public class TiendaPrefab : MonoBehaviour {

    [SerializeField]
    private GameObject TiendaObj;
    [SerializeField]
    private Transform Ruta;
    [SerializeField]
    private GameObject VentanaTienda;
    [SerializeField]
    private GameObject VentanaSalirTienda;

    private void Awake()
    {
        // Replaces the serialized VentanaTienda reference with the spawned instance, which the
        // toggles then act on.
        VentanaTienda = Instantiate(TiendaObj, Ruta);
    }

    public void DesactivarTienda()
    {
        VentanaTienda.SetActive(false);
        VentanaSalirTienda.SetActive(true);
    }

    public void ActivarTienda()
    {
        VentanaTienda.SetActive(true);
        VentanaSalirTienda.SetActive(false);
    }
}
