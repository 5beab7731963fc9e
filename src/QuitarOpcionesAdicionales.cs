/*
 * Stores the "MovimientoManos" preference in PlayerPrefs as "Si" or "No".
 */
using UnityEngine;

public class QuitarOpcionesAdicionales : MonoBehaviour 
{
    public void Activar()
    {
        PlayerPrefs.SetString("MovimientoManos", "Si");
    }
    public void Desactivar()
    {
        PlayerPrefs.SetString("MovimientoManos", "No");
    }
} 
