/*
 * Keeps the player's save data in a Datos record and syncs it with PlayFab through SaveGamePro's
 * SaveGamePlayFab under the key "JugadorDatos". Every update method writes one entry and calls
 * Save, which starts an upload coroutine whose result comes back through the success and error
 * callbacks. Coin totals live in the DatosNuevosa list as well as in MisDatos.Coins, and Save
 * copies the first three from DatosNuevosa over MisDatos.Coins before uploading. Load downloads
 * the record and refreshes both copies; a download that reports a missing identifier writes the
 * defaults instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class SistemaGuardado : MonoBehaviour { 

    #region Sistema En Progreso

    [Header("Sistema En Progreso")]
    [Space(3)]
    public bool ProcesandoDatos;
    #endregion   



    #region Datos De Guardado
    /// <summary>
    /// Kept as a field because OnDownloadSuccess reads the downloaded data through the same
    /// instance that ran Download.
    /// </summary>
    protected BayatGames.SaveGamePro.Networking.SaveGamePlayFab m_DownloadPlayFab;
    private bool Repetir = false;

    [Header("Datos")]
    public Datos MisDatos = new Datos();
    [SerializeField]
    [Header("Default")]
    [Space(3)]
    private Datos DatosDefault = new Datos();

    /// <summary>
    /// Coin totals held as ObscuredInt; Save and OnDownloadSuccess index entries 0 to 2, so the
    /// list needs at least three entries.
    /// </summary>
    public List<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt> DatosNuevosa = new List<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt>();

    /// <summary>
    /// Numero must be a valid index into the list or the List indexer throws; each call starts its
    /// own upload.
    /// </summary>
    public void ActualizarDatosAccesorios(int Numero, bool Valor)
    {
        MisDatos.Accesorios[Numero] = Valor;
        Save();
    }

    public void ActualizarDatosPersonaje(int Numero, bool Valor)
    {
        MisDatos.Personajes[Numero] = Valor;
        Save();
    }

    public void ActualizarDatosComplementos(int Numero, bool Valor)
    {
        MisDatos.Complementos[Numero] = Valor;
        Save();
    }

    /// <summary>
    /// Sumar and Restar are checked separately, so passing both as true adds Valor and then
    /// subtracts it. Adding to entry 0 also reports Valor to UnnyNet achievements 6 and 7, while
    /// subtracting reports nothing. For example, Numero 0, Valor 5 and Sumar true raise
    /// DatosNuevosa[0] by 5 and report 5 twice.
    /// </summary>
    public void ActualizarDatosCoins(int Numero,int Valor,bool Sumar,bool Restar)
    {
        if(Sumar == true)
        {
            DatosNuevosa[Numero] += Valor;
            // Save overwrites this write from DatosNuevosa, so the uploaded value is the one in
            // DatosNuevosa.
            MisDatos.Coins[Numero] = MisDatos.Coins[Numero] + Valor;

            if(Numero == 0)
            {
                UnnyNet.UnnyNet.ReportAchievements(6, Valor, null);
                UnnyNet.UnnyNet.ReportAchievements(7, Valor, null);
            }
        }
        if (Restar == true)
        {
            DatosNuevosa[Numero] -= Valor;
            MisDatos.Coins[Numero] = MisDatos.Coins[Numero] - Valor;
        }
        Save();
    }

    public void Save()
    {
        PlayFab.PlayFabSettings.TitleId = "YOUR_PLAYFAB_TITLE_ID";
        ProcesandoDatos = true;
        Debug.Log("Guardando --- Datos ---...");


        // Crear Instancia - Save Datos
        BayatGames.SaveGamePro.Networking.SaveGamePlayFab _SaveDatos = new BayatGames.SaveGamePro.Networking.SaveGamePlayFab();
        _SaveDatos.saveResultCallback = OnSaveSuccessDatos;
        _SaveDatos.saveErrorCallback = OnSaveFailureDatos;

        // DatosNuevosa wins here: any change made only to MisDatos.Coins[0..2] is replaced.
        MisDatos.Coins[0] = DatosNuevosa[0];
        MisDatos.Coins[1] = DatosNuevosa[1];
        MisDatos.Coins[2] = DatosNuevosa[2];

        StartCoroutine(_SaveDatos.Save<Datos>("JugadorDatos", MisDatos));
    }

    public void SaveDefault()
    {
        PlayFab.PlayFabSettings.TitleId = "YOUR_PLAYFAB_TITLE_ID";
        Debug.Log("Saving default...");

        // Crear Instancia - Save Datos
        BayatGames.SaveGamePro.Networking.SaveGamePlayFab _SaveDatos = new BayatGames.SaveGamePro.Networking.SaveGamePlayFab();
        _SaveDatos.saveResultCallback = OnSaveSuccessDatos;
        _SaveDatos.saveErrorCallback = OnSaveFailureDatos;
        StartCoroutine(_SaveDatos.Save<Datos>("JugadorDatos", DatosDefault));
        // The upload above is given DatosDefault itself, while MisDatos becomes a new record with
        // copied lists, so later edits to MisDatos leave the defaults untouched. DatosNuevosa is
        // then reset to the default coins.
        MisDatos = new Datos { Coins = new List<int>(DatosDefault.Coins), Personajes = new List<bool>(DatosDefault.Personajes), Complementos = new List<bool>(DatosDefault.Complementos), Accesorios = new List<bool>(DatosDefault.Accesorios) };
        for (int i = 0; i < 3; i++) DatosNuevosa[i] = MisDatos.Coins[i];
    }

    #region Guardar - Datos
    void OnSaveSuccessDatos(PlayFab.ClientModels.UpdateUserDataResult result)
    {
        Debug.Log("# - Save Datos");

        // Datos Guardados.
        ProcesandoDatos = false;
    }

    void OnSaveFailureDatos(PlayFab.PlayFabError error)
    {
        Debug.LogError("Save Failed Datos");
        Debug.LogError(error.GenerateErrorReport());
    }
    #endregion

    #region Cargar - Datos
    public void Load()
    {
        PlayFab.PlayFabSettings.TitleId = "YOUR_PLAYFAB_TITLE_ID";
        Debug.Log("Loading...");
        m_DownloadPlayFab = new BayatGames.SaveGamePro.Networking.SaveGamePlayFab();
        m_DownloadPlayFab.downloadResultCallback = OnDownloadSuccess;
        m_DownloadPlayFab.downloadErrorCallback = OnDownloadFailure;
        StartCoroutine(m_DownloadPlayFab.Download("JugadorDatos"));
    }

    void OnDownloadSuccess(PlayFab.ClientModels.GetUserDataResult progress)
    {
        Debug.Log("Download Successful");
        // Reads the record through the instance that downloaded it, then copies the three coin
        // totals into DatosNuevosa so the next Save, which uploads from DatosNuevosa, keeps the
        // loaded values.
        MisDatos = m_DownloadPlayFab.Load<Datos>(DatosDefault);
        DatosNuevosa[0] = MisDatos.Coins[0];
        DatosNuevosa[1] = MisDatos.Coins[1];
        DatosNuevosa[2] = MisDatos.Coins[2];
    }

    /// <summary>
    /// Repetir Cargar - Cargar + Login
    /// </summary>
    private void OnLoginSuccess(PlayFab.ClientModels.LoginResult result)
    {
        // Runs the same download as Load but does not set the title id first.
        Debug.Log("CARGANDO DATOS ANTERIORES...");
        // Crear Instancia - Load
        m_DownloadPlayFab = new BayatGames.SaveGamePro.Networking.SaveGamePlayFab();
        m_DownloadPlayFab.downloadResultCallback = OnDownloadSuccess;
        m_DownloadPlayFab.downloadErrorCallback = OnDownloadFailure;
        StartCoroutine(m_DownloadPlayFab.Download("JugadorDatos"));
    }

    void OnLoginFailure(PlayFab.PlayFabError error)
    {

        Debug.LogError("Here's some debug information:");
        Debug.LogError(error.GenerateErrorReport());
        PlayFab.PlayFabSettings.TitleId = "YOUR_PLAYFAB_TITLE_ID";
    }

    void OnDownloadFailure(PlayFab.PlayFabError error)
    {
        Debug.LogError("Download Failed");
        Debug.LogError(error.GenerateErrorReport());
        // Only an error report with exactly this text is treated as having no saved data; any
        // other failure is only logged and MisDatos stays as it was.
        if(error.GenerateErrorReport() == ": The given identifier does not exists.")
        {
            // MisDatos points at the defaults only until SaveDefault replaces it with copies.
            MisDatos = DatosDefault;
            SaveDefault();
            Debug.Log("SIN DATOS OBTENIDOS ");
        }

        
    }


    #endregion

    #endregion

}

/// <summary>
/// A serializable record whose four lists start empty, so code that indexes Coins 0 to 2 relies on
/// the downloaded or default record having those entries.
/// </summary>
[System.Serializable]
public class Datos
{
    public List<int> Coins = new List<int>();
    public List<bool> Personajes = new List<bool>();
    public List<bool> Complementos = new List<bool>();
    public List<bool> Accesorios = new List<bool>();

    public Datos()
    {
    }
}
