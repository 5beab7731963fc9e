/*
 * Manages the player's clan through a remote save store that holds two kinds of record: a
 * per-player "InfoClan" entry keyed by username (pending invitations and the current clan name)
 * and a per-clan "Clan" entry keyed by clan name (name, news, members, leader). CargarInfo
 * downloads the player's entry and then the clan's entry, then shows either the with-clan window
 * (member list, summed score, role buttons) or the no-clan window (invitation buttons). It also
 * stores the clan name in PlayerPrefs "NombreGremio" and broadcasts it with a buffered Photon RPC.
 * The action coroutines (create, invite, join, promote, remove, leave, delete) write one or both
 * records, and most of them then rerun CargarInfo. They read and change the shared DatosInfo and
 * DatosDelClan, so they act on whatever CargarInfo last loaded.
 */
using PlayFab;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using MaterialUI;
using PlayFab.GroupsModels;
using BayatGames.SaveGamePro;
using BayatGames.SaveGamePro.Networking;
using UnityEngine.Networking;

/// <summary>
/// Each public void method starts a coroutine and returns at once; results come back only through
/// the error Text fields, the windows and VentanaCargando, which each coroutine shows while its
/// requests run.
/// </summary>
public class AdministradorClan : MonoBehaviour
{
    [Header("SERVER")]
    public string secretKey;
    public string url;

    /// <summary>
    /// Set from the PlayFab CreateGroup response and read by OnCrearClan as the key of the new clan
    /// record; UnirseClan's parameter of the same name hides this field inside that coroutine.
    /// </summary>
    public string NombreDelClan;

    [Header("Ventanas")]
    [SerializeField] GameObject VentanaConClan;
    [SerializeField] GameObject VentanaSinClan;
    [SerializeField] GameObject VentanaCargando;
    [SerializeField] GameObject CanvasPrimaria;

    [Header("Informacion Ui CON CLAN")]
    [SerializeField] Text TituloNombreClan;
    [SerializeField] Text NoticiasClanTexto;
    [SerializeField] Text PuntajeClanTexto;
    /// <summary>
    /// Prefab cloned once per member under RutaMiembro; it must carry a BotonMiembroClan whose
    /// Nombre, Rango and Puntaje texts get filled.
    /// </summary>
    [SerializeField] GameObject BotonMiembro;
    [SerializeField] Transform RutaMiembro;
    [SerializeField] Text NumeroDeJugadores;
    /// <summary>
    /// CargarInfo and OnCrearClan set this button, MiembroOpciones and AdministradrBoton to
    /// interactable or not according to the player's role.
    /// </summary>
    [SerializeField] MaterialButton AdministradorOpciones;
    [SerializeField] MaterialButton MiembroOpciones;

    [Header("Informacion Ui SIN CLAN")]
    [SerializeField] Transform RutaInvitacionClan;
    /// <summary>
    /// Prefab cloned once per pending invitation; it must carry a BotonAceptarClan, which receives
    /// the clan name through Constructor.
    /// </summary>
    [SerializeField] GameObject BotonInvitacionClan;
    [SerializeField] GameObject VentanaGremio;
    [SerializeField] GameObject VentanaControles;

    [Header("CrearClan")]
    [SerializeField] InputField NombreClanInput;
    [SerializeField] Text MensajeErrorCrearClan;
    [SerializeField] GameObject VentanaCreandoclan;

    [Header("Invitar Usuario al Clan")]
    [SerializeField] InputField NombreInvitadoInput;
    [SerializeField] Text ErrorInvitarUsuario;
    [SerializeField] Text ErrorSinClan;

    /// <summary>
    /// One input serves both AcenderUsuario and DesenderUsuario; only the rank written differs.
    /// </summary>
    [SerializeField] InputField NombreUsuarioAcender;
    [SerializeField] Text ErrorUsuarioAcender;
    [SerializeField] MaterialButton AdministradrBoton;
    

    [Header("Eliminar Miembro Del Clan")]
    [SerializeField] InputField NombreEliminarMiembro;
    [SerializeField] Text ErrorELiminarMiembroTexto;

    [SerializeField] string UsuarioPrueba = string.Empty;
    [SerializeField] string ContraseñaPrueba = string.Empty;

    [Header("Clan Datos")]
    public ClanInfo DatosDelClan = new ClanInfo();
    /// <summary>
    /// This player's own record; CargarInfo replaces it on download, and UnirseClan and OnCrearClan
    /// edit it and save it back under the username.
    /// </summary>
    public InfoClanJugador DatosInfo = new InfoClanJugador();


    //--< FUNCIONES POR DEFECTO DE UNITY >--\\

    void Start()
    {
        // When the object first becomes active, Unity calls OnEnable and then Start, so two
        // CargarInfo runs begin at that moment; each later re-enable starts only one.
        StartCoroutine(CargarInfo());

    }

    private void OnEnable()
    {
        StartCoroutine(CargarInfo());
    }



    //--< FUNCIONES DEL SCRIPT >--\\

    IEnumerator GuardarDefault()
    {
        VentanaCargando.SetActive(true);

        // The player record is keyed by the username from PlayerPrefs, the same key CargarInfo
        // downloads.
        SaveGameWeb WebInfoClan = new SaveGameWeb(url, secretKey, PlayerPrefs.GetString("Username"), "123456");

        yield return StartCoroutine(WebInfoClan.Save("InfoClan",DatosInfo));

        if (WebInfoClan.Request.isHttpError || WebInfoClan.Request.isNetworkError)
        {
            yield return new WaitForSeconds(2.0f);
            StartCoroutine(CargarInfo());

        }
        else
        {
            VentanaConClan.SetActive(false);
            VentanaSinClan.SetActive(true);

            // Destroy only takes effect at the end of the frame, so childCount stays the same
            // during the loop and every index stays valid; the old buttons vanish after the new
            // ones are added.
            for (int i = 0; i < RutaInvitacionClan.childCount; i++)
            {
                Destroy(RutaInvitacionClan.GetChild(i).gameObject);
            }

            // With a freshly built InfoClanJugador the invitation list is empty, so no buttons are
            // created.
            for (int i = 0; i < DatosInfo.ClanInvitacion.Count; i++)
            {
                GameObject Botonx = Instantiate(BotonInvitacionClan, RutaInvitacionClan);
                Botonx.GetComponent<BotonAceptarClan>().Constructor(DatosInfo.ClanInvitacion[i]);
            }
            // The empty name is cleared locally and sent to every client; AllBuffered means
            // players who join the room later also receive it. This needs an object named
            // "Spawner" whose SpawnerJugador.EsteJugador has a portalCreate.
            PlayerPrefs.SetString("NombreGremio", string.Empty);
            GameObject.Find("Spawner").GetComponent<SpawnerJugador>().
                 EsteJugador.GetComponent<portalCreate>().PV.RPC("SetearGuild", PhotonTargets.AllBuffered, string.Empty);
        }

        // Hidden on every path, including the retry path; the restarted CargarInfo shows the
        // loading window again itself.
        VentanaCargando.SetActive(false);
    }

    /// <summary>
    /// Two-stage load: first the player's record, then, if it names a clan, that clan's record. A
    /// network error on either stage retries after 2 seconds. An HTTP error on the player record
    /// counts as "no record yet" and goes to GuardarDefault, while an HTTP error on the clan record
    /// counts as "no clan".
    /// </summary>
    IEnumerator CargarInfo()
    {
        // Sum of all member scores, shown as text; for example, members with 10, 25 and 0 give
        // "SCORE = 35".
        int PuntajeClan = 0;

        VentanaCargando.SetActive(true);
        Debug.Log("Cargando Datos Clan...");

        bool PertenezcoAlClan = false;

        string UsuarioRc = PlayerPrefs.GetString("Username");

        SaveGameWeb WebInfoClan = new SaveGameWeb(url, secretKey, PlayerPrefs.GetString("Username"), "123456");

        yield return StartCoroutine(WebInfoClan.Download("InfoClan"));


        if (WebInfoClan.Request.isHttpError || WebInfoClan.Request.isNetworkError)
        {
            Debug.LogError("Load Failed");
            Debug.LogError(WebInfoClan.Request.isNetworkError);

            // The two checks are independent ifs, but a failed request sets only one kind of
            // error, so only one branch runs.
            if (WebInfoClan.Request.isNetworkError)
            {
                yield return new WaitForSeconds(2.0f);
                StartCoroutine(CargarInfo());
            }
            if (WebInfoClan.Request.isHttpError)
            {
                Debug.Log("Sin Datos");
                StartCoroutine(GuardarDefault());

            }
        }
        else
        {
            Debug.Log("Load Successful");
            DatosInfo = WebInfoClan.Load<InfoClanJugador>();
            // Both empty and null count as "no clan", because a downloaded record may lack the
            // default value that the class initializer gives.
            if (DatosInfo.MiClan == string.Empty || DatosInfo.MiClan == null)
            {
                for (int i = 0; i < RutaInvitacionClan.childCount; i++)
                {
                    Destroy(RutaInvitacionClan.GetChild(i).gameObject);
                }

                for (int i = 0; i < DatosInfo.ClanInvitacion.Count; i++)
                {
                    GameObject Botonx = Instantiate(BotonInvitacionClan, RutaInvitacionClan);
                    Botonx.GetComponent<BotonAceptarClan>().Constructor(DatosInfo.ClanInvitacion[i]);
                }

                VentanaConClan.SetActive(false);
                VentanaSinClan.SetActive(true);
                PlayerPrefs.SetString("NombreGremio", string.Empty);

                GameObject.Find("Spawner").GetComponent<SpawnerJugador>().
                     EsteJugador.GetComponent<portalCreate>().PV.RPC("SetearGuild", PhotonTargets.AllBuffered, string.Empty);
            }
            else
            {
                
                // Second stage: the clan record is keyed by the clan name stored in the player's
                // record.
                SaveGameWeb WebDatosClan = new SaveGameWeb(url, secretKey, DatosInfo.MiClan, "123456");

                yield return StartCoroutine(WebDatosClan.Download("Clan"));

                if (WebDatosClan.Request.isHttpError || WebDatosClan.Request.isNetworkError)
                {
                    Debug.LogError("Load Failed");
                    // After the 2-second wait the coroutine carries on, logs the error and reaches
                    // the HTTP check, which is false for a network error.
                    if (WebDatosClan.Request.isNetworkError)
                    {
                        yield return new WaitForSeconds(2.0f);
                        StartCoroutine(CargarInfo());
                    }
                    Debug.LogError(WebDatosClan.Request.error);

                    // The player's MiClan is left as it was in DatosInfo; only the UI, PlayerPrefs
                    // and the RPC switch to the no-clan state.
                    if (WebDatosClan.Request.isHttpError)
                    {

                        VentanaConClan.SetActive(false);
                        VentanaSinClan.SetActive(true);

                        for (int i = 0; i < RutaInvitacionClan.childCount; i++)
                        {
                            Destroy(RutaInvitacionClan.GetChild(i).gameObject);
                        }

                        for (int i = 0; i < DatosInfo.ClanInvitacion.Count; i++)
                        {
                            GameObject Botonx = Instantiate(BotonInvitacionClan, RutaInvitacionClan);
                            Botonx.GetComponent<BotonAceptarClan>().Constructor(DatosInfo.ClanInvitacion[i]);
                        }

                        PlayerPrefs.SetString("NombreGremio", string.Empty);

                        GameObject.Find("Spawner").GetComponent<SpawnerJugador>().
                            EsteJugador.GetComponent<portalCreate>().PV.RPC("SetearGuild", PhotonTargets.AllBuffered, string.Empty);
                    }
                }
                else
                {
                    bool PertenecioAlgremio = false;

                    Debug.Log("Load Successful");
                    DatosDelClan = WebDatosClan.Load<ClanInfo>();

                 
                    // EliminarClanServer saves an empty ClanInfo over a deleted clan, so its
                    // NombreDelClan is empty and any member who still points to it lands in the
                    // no-clan branch below.
                    if (DatosDelClan.NombreDelClan != string.Empty)
                    {
                        TituloNombreClan.text = DatosDelClan.NombreDelClan;
                        NoticiasClanTexto.text = DatosDelClan.Noticias;
                        // The "/50" matches the member cap that UnirseClan enforces.
                        NumeroDeJugadores.text = DatosDelClan.Miembros.Count + "/50";

                        for (int i = 0; i < RutaMiembro.childCount; i++)
                        {
                            Destroy(RutaMiembro.GetChild(i).gameObject);
                        }

                        for (int i = 0; i < DatosDelClan.Miembros.Count; i++)
                        {
                            PuntajeClan += DatosDelClan.Miembros[i].Puntaje;

                            GameObject BotonX = Instantiate(BotonMiembro, RutaMiembro);
                            BotonX.GetComponent<BotonMiembroClan>().Nombre.text = DatosDelClan.Miembros[i].Nombre;
                            BotonX.GetComponent<BotonMiembroClan>().Rango.text = DatosDelClan.Miembros[i].Rango;
                            BotonX.GetComponent<BotonMiembroClan>().Puntaje.text = DatosDelClan.Miembros[i].Puntaje.ToString();

                            // The name match is exact and case-sensitive. A member ranked
                            // "Administrador" gets only AdministradrBoton; any other rank gets
                            // only MiembroOpciones.
                            if (DatosDelClan.Miembros[i].Nombre == PlayerPrefs.GetString("Username"))
                            {
                                if (DatosDelClan.Miembros[i].Rango == "Administrador")
                                {
                                    AdministradorOpciones.interactable = false;
                                    MiembroOpciones.interactable = false;
                                    AdministradrBoton.interactable = true;

                                        
                                }
                                else
                                {
                                    AdministradorOpciones.interactable = false;
                                    MiembroOpciones.interactable = true;
                                    AdministradrBoton.interactable = false;

                                }
                                
                            }
                        }

                        // This check runs after the loop and compares without case, so it
                        // overrides the rank-based settings; for example, a stored leader
                        // "Player1" matches the username "player1" and gets only
                        // AdministradorOpciones.
                        if (DatosDelClan.NombreLider.ToLower() == PlayerPrefs.GetString("Username").ToLower())
                        {
                            AdministradorOpciones.interactable = true;
                            MiembroOpciones.interactable = false;
                            AdministradrBoton.interactable = false;

                        }

                        PuntajeClanTexto.text = "SCORE = " + PuntajeClan;
                        VentanaConClan.SetActive(true);
                        VentanaSinClan.SetActive(false);

                        // The saved name is both kept locally in PlayerPrefs and sent to all
                        // clients through the buffered "SetearGuild" RPC.
                        PlayerPrefs.SetString("NombreGremio", DatosDelClan.NombreDelClan);

                        GameObject.Find("Spawner").GetComponent<SpawnerJugador>().
                            EsteJugador.GetComponent<portalCreate>().PV.RPC("SetearGuild", PhotonTargets.AllBuffered, PlayerPrefs.GetString("NombreGremio"));
                    }
                    else
                    {
                        VentanaConClan.SetActive(false);
                        VentanaSinClan.SetActive(true);

                        for (int i = 0; i < RutaInvitacionClan.childCount; i++)
                        {
                            Destroy(RutaInvitacionClan.GetChild(i).gameObject);
                        }

                        for (int i = 0; i < DatosInfo.ClanInvitacion.Count; i++)
                        {
                            GameObject Botonx = Instantiate(BotonInvitacionClan, RutaInvitacionClan);
                            Botonx.GetComponent<BotonAceptarClan>().Constructor(DatosInfo.ClanInvitacion[i]);
                        }

                        PlayerPrefs.SetString("NombreGremio", string.Empty);

                        GameObject.Find("Spawner").GetComponent<SpawnerJugador>().
                            EsteJugador.GetComponent<portalCreate>().PV.RPC("SetearGuild", PhotonTargets.AllBuffered, string.Empty);

                    }


                }
            }
        }





        // Reached after every branch; retries or GuardarDefault that were started above run
        // separately and show the loading window again.
        VentanaCargando.SetActive(false);
    }

    /// <summary>
    /// The PlayFab title id is set right before the call; the group name comes straight from the
    /// input, and the result arrives later through OnCreadoGrupo or ErrorCrearGrupo.
    /// </summary>
    public void CrearClan()
    {
        VentanaCargando.SetActive(true);

        PlayFabSettings.TitleId = "YOUR_TITLE_ID";

        PlayFabGroupsAPI.CreateGroup(new CreateGroupRequest
        {
            GroupName = NombreClanInput.text

        }
            , OnCreadoGrupo, ErrorCrearGrupo);
    }

    void OnCreadoGrupo(CreateGroupResponse resultado)
    {
        // The name PlayFab returns for the group becomes the key under which the clan record is
        // saved.
        NombreDelClan = resultado.GroupName;
        StartCoroutine(OnCrearClan());
    }

    void ErrorCrearGrupo(PlayFabError Error)
    {
        // Only the PlayFab failure path ends here; the loading window closes, and the clan record
        // is not touched.
        MensajeErrorCrearClan.text = Error.ErrorMessage;
        VentanaCargando.SetActive(false);
    }
     /// <summary>
     /// Builds a new clan record with the creator as leader and as its only member, ranked "Leader"
     /// with score 0. It saves the record under the clan name, then saves the player's record
     /// pointing to it, and on success fills the with-clan UI directly instead of calling
     /// CargarInfo.
     /// </summary>
     IEnumerator OnCrearClan()
    {
        ClanInfo DatosNuevos = new ClanInfo();
        DatosNuevos.NombreLider = PlayerPrefs.GetString("Username");
        DatosNuevos.NombreDelClan = NombreDelClan;
        MiembrosClan Itemx = new MiembrosClan();
        Itemx.Nombre = PlayerPrefs.GetString("Username");
        Itemx.Rango = "Leader";
        Itemx.Puntaje = 0;
        DatosNuevos.Miembros.Add(Itemx);
        DatosDelClan = DatosNuevos;
        int PuntajeClan = 0;


        SaveGameWeb webDatosClan = new SaveGameWeb(url, secretKey, NombreDelClan, "123456");

        yield return StartCoroutine(webDatosClan.Save("Clan", DatosNuevos));

        if (webDatosClan.Request.isHttpError || webDatosClan.Request.isNetworkError)
        {
            Debug.LogError("Save Failed");
            MensajeErrorCrearClan.text = "Error al intentar Conectar";
        }
        else
        {
            // MiClan changes in memory before the player record is saved, so it stays set locally
            // even when that save fails.
            DatosInfo.MiClan = NombreDelClan;

            SaveGameWeb web = new SaveGameWeb(url, secretKey, PlayerPrefs.GetString("Username"), "123456");

            yield return StartCoroutine(web.Save("InfoClan",DatosInfo));

            if (web.Request.isHttpError || web.Request.isNetworkError)
            {
                MensajeErrorCrearClan.text = "Error al intentar Conectar";
            }
            else
            {
                TituloNombreClan.text = DatosDelClan.NombreDelClan;
                NoticiasClanTexto.text = DatosDelClan.Noticias;
                NumeroDeJugadores.text = DatosDelClan.Miembros.Count + "/50";

                for (int i = 0; i < RutaMiembro.childCount; i++)
                {
                    Destroy(RutaMiembro.GetChild(i).gameObject);
                }

                for (int i = 0; i < DatosDelClan.Miembros.Count; i++)
                {
                    PuntajeClan += DatosDelClan.Miembros[i].Puntaje;

                    GameObject BotonX = Instantiate(BotonMiembro, RutaMiembro);
                    BotonX.GetComponent<BotonMiembroClan>().Nombre.text = DatosDelClan.Miembros[i].Nombre;
                    BotonX.GetComponent<BotonMiembroClan>().Rango.text = DatosDelClan.Miembros[i].Rango;
                    BotonX.GetComponent<BotonMiembroClan>().Puntaje.text = DatosDelClan.Miembros[i].Puntaje.ToString();
                }

                // NombreLider was set from this same username above, so the comparison holds and
                // the leader options get enabled.
                if (DatosDelClan.NombreLider.ToLower() == PlayerPrefs.GetString("Username").ToLower())
                {
                    AdministradorOpciones.interactable = true;
                    MiembroOpciones.interactable = false;

                }
                else
                {
                    MiembroOpciones.interactable = true;
                    AdministradorOpciones.interactable = false;
                }

                PlayerPrefs.SetString("NombreGremio", DatosDelClan.NombreDelClan);
                PuntajeClanTexto.text = "SCORE = " + PuntajeClan;
                VentanaSinClan.SetActive(false);
                VentanaConClan.SetActive(true);
                Debug.Log("Save Successful");
                // The creation window closes only when both saves have succeeded; on either
                // failure it stays open with the error text.
                VentanaCreandoclan.SetActive(false);
            }
        }

        VentanaCargando.SetActive(false);
    }



    /// <summary>
    /// An empty name only shows a red message; otherwise the coroutine starts and the loading
    /// window opens, and EnviarInvitacion closes it on every path.
    /// </summary>
    public void InvitarUsuarioAlClan()
    {
        if (NombreInvitadoInput.text != string.Empty)
        {
            StartCoroutine(EnviarInvitacion(NombreInvitadoInput.text));
            VentanaCargando.SetActive(true);
        }
        else
        {
            ErrorInvitarUsuario.text = "Insert Name";
            ErrorInvitarUsuario.color = Color.red;
        }
            


    }

    /// <summary>
    /// Downloads the invitee's record by name, appends the current clan name to its invitations
    /// unless that name is already present, and saves the record back. A name with no record fails
    /// the download and shows "Error".
    /// </summary>
    IEnumerator EnviarInvitacion(string NombreRc)
    {
        SaveGameWeb webDatosClan = new SaveGameWeb(url, secretKey, NombreRc, "123456");

        yield return StartCoroutine(webDatosClan.Download("InfoClan"));

        if (webDatosClan.Request.isHttpError || webDatosClan.Request.isNetworkError)
        {
            Debug.LogError("Load Failed");
            Debug.LogError(webDatosClan.Request.isNetworkError);

            ErrorInvitarUsuario.text = "Error";
            ErrorInvitarUsuario.color = Color.red;

        }
        else
        {
            Debug.Log("Load Successful");
            InfoClanJugador InfoJugadors = webDatosClan.Load<InfoClanJugador>();

            bool ErrorInterno = false;

            // The duplicate check is an exact string comparison; for example, invitations
            // ["A","B"] and clan "B" produce "User already invit" and no save.
            for (int i = 0; i < InfoJugadors.ClanInvitacion.Count; i++)
            {
                if (DatosDelClan.NombreDelClan == InfoJugadors.ClanInvitacion[i])
                {
                    ErrorInterno = true;
                }
            }

            if (ErrorInterno != true)
            {
                // The invitation carries DatosDelClan.NombreDelClan, so this depends on a clan
                // record having already been loaded or created.
                InfoJugadors.ClanInvitacion.Add(DatosDelClan.NombreDelClan);

                SaveGameWeb webDatosClang = new SaveGameWeb(url, secretKey, NombreRc, "123456");

                yield return StartCoroutine(webDatosClang.Save("InfoClan",InfoJugadors));

                if (webDatosClang.Request.isHttpError || webDatosClang.Request.isNetworkError)
                {
                    ErrorInvitarUsuario.text = "Error";
                    ErrorInvitarUsuario.color = Color.red;

                }
                else
                {
                    Debug.Log("Invitacion Enviada Exitosamente");

                    ErrorInvitarUsuario.text = "Success";
                    ErrorInvitarUsuario.color = Color.green;
                }
            }
            else
            {
                ErrorInvitarUsuario.text = "User already invit";
                ErrorInvitarUsuario.color = Color.red;
            }
        }

       
        VentanaCargando.SetActive(false);
    }

    /// <summary>
    /// Takes a clan name, the same kind of value the invitation buttons receive, and opens the
    /// loading window before starting the join.
    /// </summary>
    public void UnirseAlClan(string Nombre)
    {
        VentanaCargando.SetActive(true);
        StartCoroutine(UnirseClan(Nombre));
    }

    IEnumerator UnirseClan(string NombreDelClan)
    {
        SaveGameWeb DatosClan = new SaveGameWeb(url, secretKey, NombreDelClan, "123456");

        // This local shadows the DatosDelClan field, so the field stays unchanged until the final
        // CargarInfo reloads it.
        ClanInfo DatosDelClan = new ClanInfo();

        yield return StartCoroutine(DatosClan.Download("Clan"));

        if (DatosClan.Request.isHttpError || DatosClan.Request.isNetworkError)
        {
            Debug.LogError("Load Failed");
            Debug.LogError(DatosClan.Request.error);

            VentanaCargando.SetActive(false);
        }
        else
        {
            Debug.Log("Load Successful");
            DatosDelClan = DatosClan.Load<ClanInfo>();

            // Members are capped at 50: a clan with 49 accepts the player and reaches 50, and a
            // clan with 50 shows "Guild full".
            if (DatosDelClan.Miembros.Count < 50)
            {
                MiembrosClan Item = new MiembrosClan();
                Item.Nombre = PlayerPrefs.GetString("Username");
                Item.Rango = "Member";
                Item.Puntaje = 0;
                DatosDelClan.Miembros.Add(Item);

                Debug.Log("Guardando el Clan...");

                SaveGameWeb DatosClang = new SaveGameWeb(url, secretKey, NombreDelClan, "123456");

                yield return StartCoroutine(DatosClang.Save("Clan",DatosDelClan));

                if (DatosClang.Request.isHttpError || DatosClang.Request.isNetworkError)
                {
                    Debug.LogError("Save Failed");
                    VentanaCargando.SetActive(false);
                }
                else
                {

                    // The player's record changes only after the clan save has succeeded;
                    // List.Remove drops the first matching invitation and does nothing when there
                    // is none.
                    DatosInfo.MiClan = DatosDelClan.NombreDelClan;
                    DatosInfo.ClanInvitacion.Remove(DatosDelClan.NombreDelClan);

                    SaveGameWeb web = new SaveGameWeb(url, secretKey, PlayerPrefs.GetString("Username"), "123456");

                    yield return StartCoroutine(web.Save("InfoClan",DatosInfo));

                    if (web.Request.isHttpError || web.Request.isNetworkError)
                    {
                        VentanaCargando.SetActive(false);
                    }
                    else
                    {
                        Debug.Log("Completado");

                        // CargarInfo reloads both records, rebuilds the UI and closes the loading
                        // window that UnirseAlClan opened.
                        StartCoroutine(CargarInfo());
                    }


                }
            }
            else
            {
                VentanaCargando.SetActive(false);

                ErrorSinClan.text = "Guild full";
            }
        }
    }

    public void AcenderUsuario()
    {
        if (NombreUsuarioAcender.text.Length > 0)
        {
            // Promotion writes the rank "Administrador", the one value CargarInfo checks to enable
            // AdministradrBoton.
            StartCoroutine(GuardarAcenderUsuario(NombreUsuarioAcender.text, "Administrador"));
        }
        else
        {
            ErrorUsuarioAcender.text = "Error User not Found";
            ErrorUsuarioAcender.color = Color.red;
        }
    }

    public void DesenderUsuario()
    {
        if (NombreUsuarioAcender.text.Length > 0)
        {
            // Demotion goes through the same coroutine and writes "Member".
            StartCoroutine(GuardarAcenderUsuario(NombreUsuarioAcender.text, "Member"));
        }
        else
        {
            ErrorUsuarioAcender.text = "Error User not Found";
            ErrorUsuarioAcender.color = Color.red;
        }
    }

    /// <summary>
    /// Sets the rank of every member whose name matches exactly, with case, in the in-memory
    /// DatosDelClan, then saves the whole record under the clan name. The UI is not reloaded
    /// afterwards, so the member list keeps showing the old rank.
    /// </summary>
    IEnumerator GuardarAcenderUsuario(string usuarioX,string NombreAcendido)
    {
        VentanaCargando.SetActive(true);
        

        bool ListoUSuario= false;
        for (int i = 0; i < DatosDelClan.Miembros.Count; i++)
        {
            if (DatosDelClan.Miembros[i].Nombre == usuarioX)
            {
                DatosDelClan.Miembros[i].Rango = NombreAcendido;
                ListoUSuario = true;
            }
        }

        // With no match nothing is saved, and the in-memory copy is unchanged.
        if (ListoUSuario == true)
        {
            SaveGameWeb ClanGuardar = new SaveGameWeb(url, secretKey, DatosDelClan.NombreDelClan, "123456");

            yield return StartCoroutine(ClanGuardar.Save("Clan", DatosDelClan));

            if (ClanGuardar.Request.isHttpError || ClanGuardar.Request.isNetworkError)
            {
                Debug.LogError("ERROR");
                ErrorUsuarioAcender.text = "error";
                ErrorUsuarioAcender.color = Color.red;

            }
            else
            {
                Debug.Log("COMPLETADO");
                ErrorUsuarioAcender.text = "Success";
                ErrorUsuarioAcender.color = Color.green;
            }
        }
        else
        {
            ErrorUsuarioAcender.text = "Error User not Found";
            ErrorUsuarioAcender.color = Color.red;
        }
        VentanaCargando.SetActive(false);
        yield return null;

       
    }

    public void ElimiarMiembro()
    {

        // Empty input and the leader's own name are both refused, the leader test without case;
        // anything else goes to EliminarMiembroServer.
        if (NombreEliminarMiembro.text.Length == 0)
        {
            ErrorELiminarMiembroTexto.text = "Error";
            ErrorELiminarMiembroTexto.color = Color.red;
        }
        else
        {
            if (NombreEliminarMiembro.text.ToLower() != DatosDelClan.NombreLider.ToLower())
            {
                StartCoroutine(EliminarMiembroServer(NombreEliminarMiembro.text));
            }
            else
            {
                ErrorELiminarMiembroTexto.text = "Error Leader";
                ErrorELiminarMiembroTexto.color = Color.red;
            }
        }
    }

    public void EliminarClan()
    {
        StartCoroutine(EliminarClanServer(DatosDelClan.NombreDelClan));
    }

    /// <summary>
    /// Runs only when the current username equals NombreLider without case; otherwise it ends with
    /// no message. It overwrites the clan record with an empty ClanInfo and leaves the members'
    /// player records as they are, which CargarInfo then reads as "no clan".
    /// </summary>
    IEnumerator EliminarClanServer(string NombreRc)
    {
        if (DatosDelClan.NombreLider.ToLower() == PlayerPrefs.GetString("Username").ToLower())
        {
            VentanaCargando.SetActive(true);

            ClanInfo DatosDelClanNuevo = new ClanInfo();

            SaveGameWeb ClanGuardar = new SaveGameWeb(url, secretKey, NombreRc, "123456");

            yield return StartCoroutine(ClanGuardar.Save("Clan", DatosDelClanNuevo));

            if (ClanGuardar.Request.isHttpError || ClanGuardar.Request.isNetworkError)
            {
                Debug.LogError("ERROR");
                VentanaCargando.SetActive(false);
            }
            else
            {
                Debug.Log("COMPLETADO");

                StartCoroutine(CargarInfo());

            }
        }

    }

    /// <summary>
    /// Leaving goes through the same removal path as kicking someone, with the player's own
    /// username as the target.
    /// </summary>
    public void SalirmeDelClan()
    {
        StartCoroutine(EliminarMiembroServer(PlayerPrefs.GetString("Username")));
    }

    /// <summary>
    /// Removal happens in two saves, in this order: the target's player record gets MiClan cleared,
    /// then the target is dropped from the clan's member list and the clan record is saved. The
    /// target must belong to the clan, judged by their MiClan equalling the loaded clan name.
    /// </summary>
    IEnumerator EliminarMiembroServer(string NombreRc)
    {
        VentanaCargando.SetActive(true);

        SaveGameWeb webDatosClan = new SaveGameWeb(url, secretKey, NombreRc, "123456");

        yield return StartCoroutine(webDatosClan.Download("InfoClan"));

        if (webDatosClan.Request.isHttpError || webDatosClan.Request.isNetworkError)
        {
            Debug.LogError("Load Failed");
            Debug.LogError(webDatosClan.Request.isNetworkError);
            ErrorELiminarMiembroTexto.text = "Error";
            ErrorELiminarMiembroTexto.color = Color.red;

        }
        else
        {
            Debug.Log("Load Successful");
            InfoClanJugador InfoJugadors = webDatosClan.Load<InfoClanJugador>();

            bool PerteneceAlClan = false;

            // Exact, case-sensitive comparison against the clan name loaded by CargarInfo.
            if (DatosDelClan.NombreDelClan == InfoJugadors.MiClan)
            {
                PerteneceAlClan = true;
            }

            if (PerteneceAlClan == true)
            {
                InfoJugadors.MiClan = string.Empty;

                SaveGameWeb webDatosClang = new SaveGameWeb(url, secretKey, NombreRc, "123456");

                yield return StartCoroutine(webDatosClang.Save("InfoClan",InfoJugadors));

                if (webDatosClang.Request.isHttpError || webDatosClang.Request.isNetworkError)
                {
                    ErrorELiminarMiembroTexto.text = "Error";
                    ErrorELiminarMiembroTexto.color = Color.red;

                }
                else
                {

                    // Name matching here ignores case, unlike the rank and membership checks
                    // elsewhere in this class.
                    for (int i = 0; i < DatosDelClan.Miembros.Count; i++)
                    {
                        if (DatosDelClan.Miembros[i].Nombre.ToLower() == NombreRc.ToLower())
                        {
                            DatosDelClan.Miembros.Remove(DatosDelClan.Miembros[i]);
                        }
                    }

                    // The clan record is saved from the in-memory copy, so any change another
                    // client made since the last load is replaced.
                    SaveGameWeb webDatosClani = new SaveGameWeb(url, secretKey, DatosDelClan.NombreDelClan, "123456");

                    yield return StartCoroutine(webDatosClani.Save("Clan",DatosDelClan));

                    if (webDatosClani.Request.isHttpError || webDatosClani.Request.isNetworkError)
                    {
                        Debug.LogError("Save Failed");
                        ErrorELiminarMiembroTexto.text = "Error";
                        ErrorELiminarMiembroTexto.color = Color.red;
                    }
                    else
                    {
                        Debug.Log("elimiado Exitosamente");
                        ErrorELiminarMiembroTexto.text = "Success";
                        ErrorELiminarMiembroTexto.color = Color.green;
                        // On success the UI reloads, which for a player who has left shows the
                        // no-clan window.
                        StartCoroutine(CargarInfo());

                    }
                }



            }
            else
            {
                ErrorELiminarMiembroTexto.text = "the user does not belong to your clan";
                ErrorELiminarMiembroTexto.color = Color.red;
            }
        }

        VentanaCargando.SetActive(false);
    }

}


/// <summary>
/// Per-player record saved under the username with the key "InfoClan".
/// </summary>
[System.Serializable]
public class InfoClanJugador
{
    /// <summary>
    /// Names of the clans that have invited this player; UnirseClan removes a name once the player
    /// joins it.
    /// </summary>
    public List<string> ClanInvitacion = new List<string>();
    public string MiClan = string.Empty;

}

/// <summary>
/// Per-clan record saved under the clan name with the key "Clan"; a fresh instance with an empty
/// name is what marks a deleted clan.
/// </summary>
[System.Serializable]
public class ClanInfo
{
    public string NombreDelClan=string.Empty;
    public string Noticias=string.Empty;
    public List<MiembrosClan> Miembros = new List<MiembrosClan>();
    public string NombreLider=string.Empty;

    public List<string> ListadoDeSolicitudes = new List<string>();


}

/// <summary>
/// Rango holds "Leader", "Member" or "Administrador" as written by this class; Puntaje is summed
/// into the clan score.
/// </summary>
[System.Serializable]
public class MiembrosClan
{
    public string Nombre;
    public string Rango;
    public int Puntaje;
}
