/*
 * Joins a private room by name: an empty name shows an error, otherwise the name is stored and the
 * "Private Room" scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class IrSalaPrivada : MonoBehaviour
{
    [SerializeField] private InputField NombreInput;
    [SerializeField] private Text Error;
    public void Seleccionar()
    {
        if (NombreInput.text == string.Empty){
            Error.text = "Insert Name Room";
            return;
        }

        // The name goes to the same preference key that the house scripts write.
        PlayerPrefs.SetString("SalaPrivadaNombre", NombreInput.text);
        Application.LoadLevel("Private Room");
    }
}
