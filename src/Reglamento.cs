/*
 * At start, activates one window according to the stored "Idioma" preference: values 1 through 4
 * pick their own window, and any value of 5 or more falls back to VentanaIngles.
 */
using UnityEngine;

public class Reglamento : MonoBehaviour
{
    public GameObject VentanaEspañol;
    public GameObject VentanaPortugues;
    public GameObject VentanaIngles;
    public GameObject VentanaRuso;

    // Use this for initialization
    void Start()
    {

        if (PlayerPrefs.GetInt("Idioma") == 1)
        {
            VentanaEspañol.SetActive(true);
        }

        if (PlayerPrefs.GetInt("Idioma") == 2)
        {
            VentanaPortugues.SetActive(true);
        }

        if (PlayerPrefs.GetInt("Idioma") == 3)
        {
            VentanaIngles.SetActive(true);
        }

        if (PlayerPrefs.GetInt("Idioma") == 4)
        {
            VentanaRuso.SetActive(true);
        }

        // Zero or negative values, including an unset key (GetInt returns 0), activate no window
        // at all.
        if (PlayerPrefs.GetInt("Idioma") >= 5)
        {
            VentanaIngles.SetActive(true);
        }



    }
}
