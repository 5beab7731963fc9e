/*
 * UI hooks that reach the CamaraPersona on Padre's current player object to pick first- or
 * third-person view.
 */
using UnityEngine;

public class CambiarCam : MonoBehaviour
{

    [SerializeField] private SpawnerJugador Padre;


    public void Cambiar1()
    {
        Padre.EsteJugador.GetComponent<CamaraPersona>().PrimeraPersona();
    }

    public void Cambiar3()
    {
        Padre.EsteJugador.GetComponent<CamaraPersona>().TerceraPersona();
    }


}
