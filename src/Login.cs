/*
 * Signs the user in or registers them with PlayFab, then starts the per-account setup. Logearse
 * and LogearConDatos send the same login request, from the input fields or from arguments. On
 * success, OnLoginSuccess switches windows and updates the remembered names in PlayerPrefs. It
 * then fetches the guild name, checks the Ban user data, sets the display name, logs into UnnyNet,
 * loads saved data and logs into KTPlay. Registration takes a shorter path that writes default
 * save data instead, and KTPlay rewards are credited through the SistemaGuardado on the CHAT
 * object.
 */
using System.Collections.Generic;
using UnityEngine;

using PlayFab;
using PlayFab.ClientModels;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BayatGames.SaveGamePro.Networking;
using UnnyNet;
using System;

public class Login : MonoBehaviour
{
    [Header("Login")]
    public InputField UsernameLogin;
    public InputField PasswordLogin;
    [SerializeField]
    Text ErrorLogin;

    [Header("Register")]
    public InputField UsernameRegister;
    public InputField PasswordRegister;
    public InputField EmailRegister;
    [SerializeField]
    Text ErrorRegister;

    [Header("Ventanas")]
    public GameObject VentanaLogeado;
    public GameObject VentanaLogin;
    public GameObject VentanaRegister;
    public GameObject VentanaCargando;

    [SerializeField]
    [Header("Adicional")]
    SistemaGuardado PadreGuardado;
    [SerializeField]
    SistemaUnnyNet PadreUnny;
    [SerializeField]
    Text ReflejarNickname;

    /// <summary>
    /// Kept as a field because the success callback reads the downloaded value back from this same
    /// instance.
    /// </summary>
    protected SaveGamePlayFab m_DownloadPlayFabGuild;

    public string url;
    public string secretKey;

    protected SaveGamePlayFab m_DownloadPlayFab;

    private void Awake()
    {
        // Runs once per install: the first time, ImgColor is set to true and PrimerizoColor marks
        // that as done.
        if (PlayerPrefs.GetString("PrimerizoColor") != "true")
        {
            PlayerPrefs.SetString("ImgColor", "true");
            Debug.Log("SE SETEO PRIMER SISTEMA DE COLOR");
            PlayerPrefs.SetString("PrimerizoColor", "true");
        }
        // Any KTPlay session is dropped whenever this scene wakes, before a new login.
        KTAccountManager.Logout();
    }

    private void Start()
    {
        
        // Clears the pending room, map and avatar image values left from earlier sessions.
        PlayerPrefs.SetString("IrRoom", string.Empty);
        PlayerPrefs.SetString("IrMapa", string.Empty);
        PlayerPrefs.SetString("UrlImagen", string.Empty);
        KTPlay.SetNotificationEnabled(true);
        // Recompensa is called for each reward batch KTPlay dispatches.
        KTPlay.SetDidDispatchRewardsDelegate(Recompensa);
    }

    void Recompensa(KTPlayReward reward)
    {
        int cantidad = reward.items.Count;
        for (int i = 0; i < cantidad; i++)
        {
            KTPlayRewardsItem item = (KTPlayRewardsItem)reward.items[i];
            KTPlayExample.Log("[------Unity------] SetDidDispatchRewardsDelegate.OnDispatchRewoards, reward.name = " + item.name);
            KTPlayExample.Log("[------Unity------] SetDidDispatchRewardsDelegate.OnDispatchRewoards, reward.typeId = " + item.typeId);
            KTPlayExample.Log("[------Unity------] SetDidDispatchRewardsDelegate.OnDispatchRewoards, reward.value = " + item.value);
            // The value must be an integer string; otherwise Int32.Parse throws and the remaining
            // items in the batch are skipped.
            int valor = Int32.Parse(item.value.ToString());
            // Names are matched exactly: Coins passes 0 and Gem passes 1 as the first argument,
            // and other names are ignored.
            if (item.name == "Coins")
            {
                //codigo de premiar
                GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(0, valor, true, false);
            }
            if (item.name == "Gem")
            {
                //codigo de premiar
                GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosCoins(1, valor, true, false);
            }
            if (item.name == "Obj")
            {
                //codigo de premiar
                GameObject.Find("CHAT").GetComponent<SistemaGuardado>().ActualizarDatosAccesorios(valor, true);
            }
        }
    }

    public void Logearse()
    {
        PlayFabSettings.TitleId = "YOUR_TITLE_ID";

        // EnDirect is reset to 0 on every login and registration.
        PlayerPrefs.SetInt("EnDirect", 0);

        var request = new LoginWithPlayFabRequest { Username = UsernameLogin.text, Password = PasswordLogin.text
        };
        PlayFabClientAPI.LoginWithPlayFab(request, OnLoginSuccess, OnLoginFailure);
        // Stays visible until OnLoginSuccess or OnLoginFailure hides it.
        VentanaCargando.SetActive(true);
    }

    /// <summary>
    /// Sends the same request as Logearse with the credentials passed in; the login fields may then
    /// be empty, which OnLoginSuccess handles.
    /// </summary>
    public void LogearConDatos(string Usuario, string Contraseña)
    {
        PlayFabSettings.TitleId = "YOUR_TITLE_ID";

        PlayerPrefs.SetInt("EnDirect", 0);

        var request = new LoginWithPlayFabRequest
        {
            Username = Usuario,
            Password = Contraseña
        };
        PlayFabClientAPI.LoginWithPlayFab(request, OnLoginSuccess, OnLoginFailure);
        VentanaCargando.SetActive(true);
    }

    private void OnLoginSuccess(LoginResult result)
    {
        VentanaLogeado.SetActive(true);
        VentanaLogin.SetActive(false);
        VentanaCargando.SetActive(false);

        // Both fields filled means a typed login, so those values become the remembered ones;
        // otherwise the remembered values are copied back into Username and Contraseña.
        if (UsernameLogin.text != string.Empty && PasswordLogin.text != string.Empty)
        {
            PlayerPrefs.SetString("UsuarioRc", UsernameLogin.text);
            PlayerPrefs.SetString("ContraseñaRc", PasswordLogin.text);
            PlayerPrefs.SetString("Username", UsernameLogin.text);
            PlayerPrefs.SetString("Contraseña", PasswordLogin.text);
        }
        else
        {
            PlayerPrefs.SetString("Username", PlayerPrefs.GetString("UsuarioRc"));
            PlayerPrefs.SetString("Contraseña", PlayerPrefs.GetString("ContraseñaRc"));
        }

        // Read after the update above, so it holds the remembered user name in both cases.
        string Correo = PlayerPrefs.GetString("UsuarioRc");
        PlayerPrefs.SetString("UltModeExp", "Login");
        ReflejarNickname.text = PlayerPrefs.GetString("Username");
        // Previous account id, read before it is replaced, so the check below can tell whether a
        // different account just logged in.
        string idAnterior = PlayerPrefs.GetString("UltimoID");
        PlayerPrefs.SetString("UltimoID", result.PlayFabId);
        PlayerPrefs.Save();

        LoadGuild();

        // The same account keeps its UnnyNet session; a different account is logged out before the
        // login below.
        if (idAnterior != result.PlayFabId)
        {
            //Desconectarse de Unnynet si no es el usuario
            UnnyNet.UnnyNet.ForceLogout();
        }

        // Called on every login, after any forced logout above.
        PadreUnny.LoginUnnyNet(Correo+"@gmail.com", result.PlayFabId, Correo);
        CambiarUser();
        Loadbam();

        PadreGuardado.Load();

        // On success the KTPlay avatar URL is stored in UrlImagen; errors are ignored, which
        // leaves the value Start cleared.
        KTAccountManager.LoginWithGameUser(result.PlayFabId, delegate (KTUser user, KTError error)
        {
            if (user != null)
            {
                PlayerPrefs.SetString("UrlImagen", user.headerUrl);
            }
            if (error != null)
            {
            }
        });
    }

    /// <summary>
    /// Descarga los datos de Guild
    /// </summary>
    void LoadGuild()
    {
        PlayFabSettings.TitleId = "YOUR_TITLE_ID";

        Debug.Log("Loading guild...");

        m_DownloadPlayFabGuild = new SaveGamePlayFab();

        m_DownloadPlayFabGuild.downloadResultCallback = OnDownloadGuildSucces;
        m_DownloadPlayFabGuild.downloadErrorCallback = OnDownloadGuildFailure;

        // The download runs as a coroutine on this component, and its callbacks fire when it ends.
        StartCoroutine(m_DownloadPlayFabGuild.Download("NombreGuild"));
    }

    private void OnDownloadGuildSucces(GetUserDataResult result)
    {
        Debug.Log("Download guild Successful");

        string value = m_DownloadPlayFabGuild.Load<string>();

        PlayerPrefs.SetString("NombreGuild", value);
    }
    /// <summary>
    /// Nothing is written on failure, so NombreGuild keeps any earlier value.
    /// </summary>
    private void OnDownloadGuildFailure(PlayFabError error)
    {
    }

    public void ContactarBanErroneo()
    {
        Application.OpenURL(UrlContacto);
    }

    /// <summary>
    /// Salir de la aplicación solo disponible en móvil
    /// </summary>
    public void Salir()
    {
        // On Android the app is sent to the background instead of quitting.
        if(Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            activity.Call<bool>("moveTaskToBack", true);
        }
        else
        {
            Application.Quit();
        }
    }

    public void Loadbam()
    {
        PlayFabSettings.TitleId = "YOUR_TITLE_ID"; // Please ensure that this is filled in correctly
        GetUserDataRequest request = new GetUserDataRequest();
        request.Keys = new List<string>();
        // Only the Ban key is requested.
        request.Keys.Add("Ban");
        PlayFabClientAPI.GetUserData(request, OnDownloadSuccess, OnDownloadFailure);
    }
    public GameObject VentanaDeBan;
    public Text RazonDelBan;
    private void OnDownloadSuccess(GetUserDataResult result)
    {
        Debug.Log("INFORMACION DEL BANNNNNNNNNNNNN");
        // A missing Ban entry means no ban, and an empty value is ignored as well.
        if (!result.Data.ContainsKey("Ban")) return;
        Debug.Log(result.Data["Ban"].Value);
        if (result.Data["Ban"].Value!= null && result.Data["Ban"].Value != string.Empty)
        {
            // A non-empty Ban value opens the ban window and shows that value as the reason.
            VentanaDeBan.SetActive(true);
            RazonDelBan.text = result.Data["Ban"].Value;
        }
    }
    private void OnDownloadFailure(PlayFabError error)
    {
    }

    public string UrlContacto;

    void CambiarUser()
    {
        PlayFab.ClientModels.UpdateUserTitleDisplayNameRequest realizarpeticion = new UpdateUserTitleDisplayNameRequest();
        // Uses the login field, so the display name follows what was typed in this session.
        realizarpeticion.DisplayName = "" + UsernameLogin.text;

        PlayFabClientAPI.UpdateUserTitleDisplayName(realizarpeticion, Updatename, Updatenameerror);
        
    }

    void Updatename(UpdateUserTitleDisplayNameResult Result)
    {

    }
    void Updatenameerror(PlayFabError Result)
    {

    }

    private void OnLoginFailure(PlayFabError error)
    {
        Debug.LogError("Here's some debug information:");
        Debug.LogError(error.GenerateErrorReport());
        // Shows PlayFab's message and closes the loading window so the user can try again.
        ErrorLogin.text = error.ErrorMessage;
        VentanaCargando.SetActive(false);
    }

    public void Registrarse()
    {
        PlayFabSettings.TitleId = "YOUR_TITLE_ID";

        PlayerPrefs.SetInt("EnDirect", 0);

        var request = new RegisterPlayFabUserRequest
        {
            Username = UsernameRegister.text,
            Password = PasswordRegister.text,
            Email = EmailRegister.text
        };
        PlayFabClientAPI.RegisterPlayFabUser(request, OnRegisterSuccess, OnRegisterFailure);
        
        // Stays visible until OnRegisterSuccess or OnRegisterFailure hides it.
        VentanaCargando.SetActive(true);
    }

    private string us1;
    private string us2;
    private string us3;

    private static KTAccountManager.KTLoginWithGameUserDelegate cta;

    private static KTAccountManager.KTLoginWithGameUserDelegate ctb;

    /// <summary>
    /// Unlike login, this path does not fetch the guild, check for a ban or set the display name.
    /// </summary>
    private void OnRegisterSuccess(RegisterPlayFabUserResult result)
    {
        Debug.Log("Congratulations, you made your first successful API call!");
        VentanaLogeado.SetActive(true);
        VentanaRegister.SetActive(false);
        VentanaCargando.SetActive(false);
        Debug.Log(result.Username);
        PlayerPrefs.SetString("Username", UsernameRegister.text);
        // New accounts get default save data instead of a load.
        PadreGuardado.SaveDefault();

        PlayerPrefs.SetString("LN", UsernameRegister.text);
        PlayerPrefs.SetString("LP", PasswordRegister.text);

        PlayerPrefs.SetString("UsuarioRc", UsernameRegister.text);
        PlayerPrefs.SetString("ContraseñaRc", PasswordRegister.text);
        PlayerPrefs.SetString("UltModeExp", "Login");
        PlayerPrefs.SetInt("EnDirect", 0);
        ReflejarNickname.text = PlayerPrefs.GetString("Username");
        PlayerPrefs.Save();

        // Logout runs unconditionally here, unlike login, which first compares the previous
        // account id.
        UnnyNet.UnnyNet.ForceLogout();
        PadreUnny.LoginUnnyNet(UsernameRegister.text + "@gmail.com", result.PlayFabId, UsernameRegister.text);//Contraseña: el id de PlayFab, igual que al logearse
        // Stores the avatar URL in the same way as on login.
        KTAccountManager.LoginWithGameUser(result.PlayFabId, delegate (KTUser user, KTError error)
        {
            if (user != null)
            {
                PlayerPrefs.SetString("UrlImagen", user.headerUrl);
            }
            if (error != null)
            {
            }
        });
    }
    private void OnRegisterFailure(PlayFabError error)
    {
        Debug.LogWarning("Something went wrong with your first API call.  :(");
        Debug.LogError("Here's some debug information:");
        Debug.LogError(error.GenerateErrorReport());
        VentanaCargando.SetActive(false);
        // Shows PlayFab's message and closes the loading window.
        ErrorRegister.text = error.ErrorMessage;

        PlayFabSettings.TitleId = "YOUR_TITLE_ID";
    }
}
