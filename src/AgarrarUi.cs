using UnityEngine;

/// <summary>
/// The drop button ("Boton Soltar"): shown while the local player carries an object; pressing it drops the
/// carried object and hides the button again.
/// </summary>
public class AgarrarUi : MonoBehaviour
{
    public GameObject BotonUI;
    [SerializeField] private SpawnerJugador Padre;

    public void Soltar()
    {
        if (Padre == null)
        {
            Padre = GameObject.Find("Spawner").GetComponent<SpawnerJugador>();
        }
        AgarrarItems Items = Padre.EsteJugador.GetComponent<AgarrarItems>();
        if (Items.CacheObjeto != null)
        {
            Items.CacheObjeto.GetComponent<ObjetoIteractable>().Liberar();
            Items.CacheObjeto = null;
        }
        BotonUI.SetActive(false);
    }
}
