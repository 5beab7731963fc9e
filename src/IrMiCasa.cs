/*
 * Opens the player's own house by storing their username as both room name and house owner, then
 * loading the same scene used for visiting friends.
 */
using UnityEngine;
using UnityEngine.UI;

public class IrMiCasa : MonoBehaviour
{
    public void Seleccionar()
    {

        PlayerPrefs.SetString("SalaPrivadaNombre", PlayerPrefs.GetString("Username"));
        PlayerPrefs.SetString("AmigoCasa", PlayerPrefs.GetString("Username"));
        Application.LoadLevel("IrCasaAmigo");
    }
}
