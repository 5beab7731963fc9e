/*
 * Holds the three text labels of one clan member row.
 */
using UnityEngine;
using TMPro;
public class BotonMiembroClan : MonoBehaviour
{
    public UnityEngine.UI.Text Nombre, Puntaje, Rango;
}
