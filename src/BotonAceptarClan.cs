/*
 * A clan list button: Constructor stores a clan name and shows it, and Aceptar saves that name as
 * the player's clan in Padre's data before asking Padre to join it.
 */
using UnityEngine;

using TMPro;

public class BotonAceptarClan : MonoBehaviour
{
    
    public AdministradorClan Padre;

    public string Nombre;
    [SerializeField] private UnityEngine.UI.Text NombreTx;


   

    public void Constructor(string NombreRc)
    {

        Nombre = NombreRc;
        NombreTx.text = NombreRc;

    }

    public void Aceptar()
    {
        Padre.DatosInfo.MiClan = Nombre;
        Padre.UnirseAlClan(Nombre);
    }
}
