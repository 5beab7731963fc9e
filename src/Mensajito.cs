using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's small message box: shows a title and its detail lines (e.g. the status of the Christmas boxes).
/// </summary>
public class Mensajito : MonoBehaviour
{
    [SerializeField]
    Text Titulo;
    [SerializeField]
    Text Detalle;

    public void RecibirMensaje(string titulo, string detalle)
    {
        Titulo.text = titulo;
        Detalle.text = detalle;
    }
}
