/*
 * At scene start, resumes the last entry mode stored in PlayerPrefs, either logging in with the
 * stored credentials or starting direct play. It then fetches two text settings from configured
 * URLs: one sets an ad flag and the other picks the Photon Voice sampling rate. Logout clears the
 * stored mode and credentials so the next start shows the menu.
 */
using POpusCodec.Enums;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SistemaInicioDirectoAndAudioCalidad : MonoBehaviour {

    #region Audio

    [Header("Audio Sistema Calidad Receptor")]
    [SerializeField]
    private string UrlAudioCalidad;
    [SerializeField]
    private PhotonVoiceSettings PadreAudio;
    #endregion

    #region Ventanas
    
    [Header("Ventanas")]
    [SerializeField]
    private GameObject VentanaMenu;
    [SerializeField]
    private GameObject VentanaLogueado;
    #endregion

    #region Sistema Login - Direct

    [Header("Otros")]
    [SerializeField]
    private Login PadreLogin;
    [SerializeField]
    private DIRECTPLAY PadreDirect;
    #endregion



    #region Publicidad Interna 

    [Header("Publicidad Interna")]
    [SerializeField]
    private string UrlPublicidadInterna;
    [SerializeField]
    private bool ResultadoPublicidad;
    #endregion

    [SerializeField]
    private string UltimoModo = string.Empty;
    [SerializeField]
    private string Usuario = string.Empty,Contraseña = string.Empty;




    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine: the mode check runs at once, the ad request
    /// runs alongside, and the sampling rate is set only once the audio request finishes.
    /// </summary>
    private IEnumerator Start()
    {
        RectificarInicioDirect();

        StartCoroutine(PublicidadInternaRec());

        WWW www = new WWW(UrlAudioCalidad);
        yield return www;

        // "1" to "5" select 8, 12, 16, 24 or 48 kHz; any other text leaves the sampling rate as
        // configured.
        if(www.text == "1")
        {
            PadreAudio.SamplingRate = SamplingRate.Sampling08000;
        }
        if(www.text == "2")
        {
            PadreAudio.SamplingRate = SamplingRate.Sampling12000;
        }
        if(www.text == "3")
        {
            PadreAudio.SamplingRate = SamplingRate.Sampling16000;
        }
        if(www.text == "4")
        {
            PadreAudio.SamplingRate = SamplingRate.Sampling24000;
        }
        if (www.text == "5")
        {
            PadreAudio.SamplingRate = SamplingRate.Sampling48000;
        }
    }



    IEnumerator PublicidadInternaRec()
    {
        WWW www = new WWW(UrlPublicidadInterna);
        yield return www;
        // The raw response is stored under "PubInt" whatever it contains. Only "s" and "n" change
        // ResultadoPublicidad, setting it to false and true respectively.
        PlayerPrefs.SetString("PubInt",www.text);
        if (www.text == "s")
        {
            ResultadoPublicidad = false;
        }
        if (www.text == "n")
        {
            ResultadoPublicidad = true;
        }
    }

    private void RectificarInicioDirect()
    {
        // GetString returns an empty string for a missing key, so on a first run neither mode
        // matches and the menu stays open.
        UltimoModo = PlayerPrefs.GetString("UltModeExp");
        if (UltimoModo == "Login")
        {
            Usuario = PlayerPrefs.GetString("UsuarioRc");
            Contraseña = PlayerPrefs.GetString("ContraseñaRc");

            // Both stored values must be non-empty before the menu is hidden and the login starts.
            if (Usuario != string.Empty && Contraseña != string.Empty)
            {
                VentanaMenu.SetActive(false);
                PadreLogin.LogearConDatos(Usuario, Contraseña);
            }
        }
        
        if(UltimoModo == "Direct")
        {
            VentanaMenu.SetActive(false);
            PadreDirect.Comenzar();
        }
        
    }

    public void Logout()
    {
        // Blanking these keys makes the next start match neither mode.
        PlayerPrefs.SetString("UltModeExp", string.Empty);
        PlayerPrefs.SetString("UsuarioRc", string.Empty);
        PlayerPrefs.SetString("ContraseñaRc", string.Empty);
        VentanaLogueado.SetActive(false);
        VentanaMenu.SetActive(true);

        UnnyNet.UnnyNet.ForceLogout(null);
    }
}
