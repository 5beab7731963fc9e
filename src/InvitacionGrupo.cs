/*
 * Loads the player's clan membership from a web save service and lets the player join a clan.
 * CargarInfo downloads the "InfoClan" record keyed by the username and shows either the clan
 * window or the no-clan window. UnirseClan downloads the named clan's "Clan" record, adds the
 * player as a "Member" with score 0, saves it back, then saves the clan name into the player's own
 * record. Each path ends by calling CargarInfo again, so the windows always reflect the stored
 * state after a join attempt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BayatGames.SaveGamePro.Networking;

public class InvitacionGrupo : MonoBehaviour
{
    [Header("SERVER")]
    public string secretKey;
    public string url;

    [SerializeField] private GameObject VentanaConClan,VentanaSinClan,VentanaCargando,BotonSolucitudes;
    [SerializeField] private Transform RutaSolicitudes;

    /// <summary>
    /// Starts empty, so if no download has succeeded yet, the no-clan window is shown.
    /// </summary>
    public InfoClanJugador Datos = new InfoClanJugador ();

    private void Start()
    {
        StartCoroutine(CargarInfo());
    }

    IEnumerator CargarInfo(){
        // Every call, including each retry, waits two seconds before showing the loading window.
        yield return new WaitForSeconds(2.0f);
        VentanaCargando.SetActive(true);
        Debug.Log("Cargando Datos Clan...");
        SaveGameWeb web = new SaveGameWeb(url, secretKey, PlayerPrefs.GetString("Username"), "123456");
        yield return StartCoroutine(web.Download("InfoClan"));
        // A network error restarts the whole load; an HTTP error falls through and picks the
        // windows from the data already held.
        if (web.Request.isHttpError || web.Request.isNetworkError)
        {
            Debug.LogError("Load Failed");
            Debug.LogError(web.Request.isNetworkError);
            if (web.Request.isNetworkError)
            {
                StartCoroutine(CargarInfo());
                yield break;
            }

        }
        else
        {
            Debug.Log("Load Successful");

            Datos = web.Load<InfoClanJugador>();
        }

            // Both an empty and a null clan name count as having no clan.
            if (Datos.MiClan == string.Empty || Datos.MiClan == null)
            {
                VentanaConClan.SetActive(false);
                VentanaSinClan.SetActive(true);
            }
            else
            {
                VentanaConClan.SetActive(true);
                VentanaSinClan.SetActive(false);
            }
            VentanaCargando.SetActive(false);
    }

    public void UnirseAlClan(string Nombre){
        VentanaCargando.SetActive(true);
        StartCoroutine(UnirseClan(Nombre));
    }

    /// <summary>
    /// The web save is keyed by the clan name here, where CargarInfo keys by the player's username.
    /// </summary>
    IEnumerator UnirseClan(string NombreDelClan)
    {
        SaveGameWeb web = new SaveGameWeb(url, secretKey, NombreDelClan, "123456");
        ClanInfo DatosDelClan = new ClanInfo();
        yield return StartCoroutine(web.Download("Clan"));
        if (web.Request.isHttpError || web.Request.isNetworkError)
        {
            Debug.LogError("Load Failed");
            Debug.LogError(web.Request.error);
        }
        else
        {
            Debug.Log("Load Successful");
            
            // The new member is appended to the downloaded list and that list is uploaded, so the
            // clan record gains one entry per successful join.
            DatosDelClan = web.Load<ClanInfo>();
            MiembrosClan Miembro = new MiembrosClan();
            Miembro.Nombre = PlayerPrefs.GetString("Username");
            Miembro.Rango = "Member";
            Miembro.Puntaje = 0;
            DatosDelClan.Miembros.Add(Miembro);

            Debug.Log("Guardando el Clan...");
            SaveGameWeb webClan = new SaveGameWeb(url, secretKey, NombreDelClan, "123456");
            yield return StartCoroutine(webClan.Save("Clan", DatosDelClan));
            if (webClan.Request.isHttpError || webClan.Request.isNetworkError)
            {
                Debug.LogError("Save Failed");
            }
            else
            {
                // The player's record is only updated once the clan save has succeeded.
                Datos.MiClan = DatosDelClan.NombreDelClan;

                SaveGameWeb webInfoClan = new SaveGameWeb(url, secretKey, PlayerPrefs.GetString("Username"), "123456");
                yield return StartCoroutine(webInfoClan.Save("InfoClan", Datos));
                if (webInfoClan.Request.isHttpError || webInfoClan.Request.isNetworkError)
                {
                    Debug.LogError("Save Failed");
                    // The local name is cleared so the reload that follows does not keep the
                    // unsaved clan name if it cannot download the record.
                    Datos.MiClan = string.Empty;
                    StartCoroutine(CargarInfo());
                    yield break;
                }
                Debug.Log("Completado");
            }

        }
        // Reached after a failed download or a failed clan save as well as after success.
        StartCoroutine(CargarInfo());
    }
}
