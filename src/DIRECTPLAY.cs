using UnityEngine;

/// <summary>
/// Play directly, without an account. The mode is remembered in "UltModeExp" so that the next start
/// (SistemaInicioDirectoAndAudioCalidad) comes straight here again; "EnDirect" marks the session as direct,
/// as Login clears it to 0.
/// </summary>
public class DIRECTPLAY : MonoBehaviour
{
    [SerializeField]
    private GameObject VentanaLogeado;

    public void Comenzar()
    {
        PlayerPrefs.SetString("UltModeExp", "Direct");
        PlayerPrefs.SetInt("EnDirect", 1);
        VentanaLogeado.SetActive(true);
    }
}
