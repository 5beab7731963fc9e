/*
 * Switches between first- and third-person views by turning on exactly one of the two camera
 * objects.
 */
using UnityEngine;

public class CamaraPersona : MonoBehaviour
{

    [SerializeField] private GameObject CamaraPrimera, CamaraTercera;

    public void PrimeraPersona()
    {
        CamaraPrimera.SetActive(true);
        CamaraTercera.SetActive(false);
    }

    public void TerceraPersona()
    {
        CamaraPrimera.SetActive(false);
        CamaraTercera.SetActive(true);
    }

}
