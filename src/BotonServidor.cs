/*
 * Saves the chosen Version and Idioma to PlayerPrefs and sets PrimerInicio to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class BotonServidor : MonoBehaviour
{
    public string Version;
    public int Idioma;

    public void Seleccionar()
    {
        PlayerPrefs.SetString("Version", Version);
        PlayerPrefs.SetInt("Idioma", Idioma);
        PlayerPrefs.SetInt("PrimerInicio", 1);
    }
}
