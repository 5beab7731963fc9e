/*
 * Sets up UnnyNet's callbacks for authorization, name and rank changes, guild creation and
 * achievements, then initializes UnnyNet. After authorization it waits three seconds, asks UnnyNet
 * for the guild info and stores the guild's display name in PlayerPrefs under "NombreGuild". When
 * a guild is requested or created, the name is written to that same PlayerPrefs key and uploaded
 * to PlayFab under the same key. LoginUnnyNet signs in with credentials and opens the UnnyNet view
 * only while a stored first-run flag is unset.
 */
using BayatGames.SaveGamePro;
using BayatGames.SaveGamePro.Networking;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnnyNet;
using UnnyNetMiniJSON;

public class SistemaUnnyNet : MonoBehaviour
{

    void Start()
    {
        // These handlers are assigned with =, which replaces any handler set earlier, while the
        // achievement handler below is added with +=.
        UnnyNetBase.m_OnPlayerAuthorized = prms => {
            string id, email, name;
            prms.TryGetValue("unny_id", out id);
            prms.TryGetValue("email", out email);
            prms.TryGetValue("name", out name);

            StartCoroutine(CargarNombreGuild());
         
            Debug.LogFormat("Player autorized: id = {0}; name = {1}; email= {2}", id, name, email);
        };

        UnnyNetBase.m_OnPlayerNameChanged = newName =>
        {
            Debug.Log("Player changed name to " + newName);
        };

        //delegate to fetch data for new guild and determinate if user should be able to create new guild
        //if it's a problem on a game developer side - just return null, if there a problem on a UnnyNet side - game developer should show this message message to user
        UnnyNetBase.m_OnNewGuildRequest = prms =>
        {
            string name, description, type;
            prms.TryGetValue("name", out name);

            // Both this request handler and m_OnNewGuild call SaveG and report achievement 1 with
            // value 1, so a creation that triggers both does each twice.
            SaveG(name);

            prms.TryGetValue("description", out description);
            prms.TryGetValue("type", out type);
         

            Debug.Log("Guilds are allowed, so we return null. If you want to prevent guild from the creation - just return any string error");
            UnnyNet.UnnyNet.ReportAchievements(1, 1, null);
            return null;
        };

        //delegate to show confirmation that guild was succesfully created
        UnnyNetBase.m_OnNewGuild = prms =>
        {
            string name, description,id;
            prms.TryGetValue("name", out name);

            SaveG(name);

            prms.TryGetValue("description", out description);
            prms.TryGetValue("guild_id", out id);
            UnnyNet.UnnyNet.ReportAchievements(1, 1, null);
            Debug.LogFormat("New Guild was created: id = {0}; name = {1}; description= {2}", id, name, description);
        };

        UnnyNetBase.m_OnRankChanged = prms =>
        {
            string prevIndex, currIndex, prevRank, currRank;
            prms.TryGetValue("prev_index", out prevIndex);
            prms.TryGetValue("prev_rank", out prevRank);
            prms.TryGetValue("curr_index", out currIndex);
            prms.TryGetValue("curr_rank", out currRank);
            Debug.LogFormat("Player's rank changed from {0} ({1}) to {2} ({3})", prevRank, prevIndex, currRank, currIndex);
        };

        UnnyNetBase.m_OnAchievementCompleted += prms =>
        {
            // Indexing prms directly throws if the "ach_id" key is missing, unlike the TryGetValue
            // reads above.
            Debug.Log("On Achievement Completed by id " + prms["ach_id"]);
        };

        // login and other things are up to Unny. Here we initialize this Unny's module 
        UnnyNetBase.InitializeUnnyNet();
        
    }

    #region Guardar Json - Playfab

    /// <summary>
    /// Writes the name to PlayerPrefs right away and then starts a PlayFab upload; the callbacks
    /// only log, so a failed upload leaves the local copy in place.
    /// </summary>
    public void SaveG(string NombreG)
    {
        PlayFab.PlayFabSettings.TitleId = "YOUR_PLAYFAB_TITLE_ID";
      
        // Crear Instancia - Save Datos
        BayatGames.SaveGamePro.Networking.SaveGamePlayFab _SaveDatos = new BayatGames.SaveGamePro.Networking.SaveGamePlayFab();
        _SaveDatos.saveResultCallback = OnSaveSuccessDatos;
        _SaveDatos.saveErrorCallback = OnSaveFailureDatos;

        PlayerPrefs.SetString("NombreGuild", NombreG);

        StartCoroutine(_SaveDatos.Save<string>("NombreGuild",NombreG));
    }

    IEnumerator CargarNombreGuild() {
        // WaitForSeconds uses scaled time, so the three-second delay stretches when Time.timeScale
        // is lowered.
        yield return new WaitForSeconds(3);
        UnnyNet.UnnyNet.GetGuildInfo(true, data => {
            var dict = Json.Deserialize(data.Data) as Dictionary<string, object>;
            // A response with an "error" key is only logged and the stored guild name stays
            // unchanged; otherwise display_name is read directly and overwrites it.
            if (dict.ContainsKey("error"))
            {
                Debug.LogError("Couldn't get Guild Info: " + dict["error"]);
            }
            else
            {
                Debug.Log("Guild Info Loaded: " + data);
                PlayerPrefs.SetString("NombreGuild", dict["display_name"].ToString());
            }
        });
    }

    #region Guardar - Datos
    void OnSaveSuccessDatos(PlayFab.ClientModels.UpdateUserDataResult result)
    {
        Debug.Log("# - Save Datos");

        // Datos Guardados.
    }

    void OnSaveFailureDatos(PlayFab.PlayFabError error)
    {
        Debug.LogError("Save Failed Datos");
        Debug.LogError(error.GenerateErrorReport());
    }
    #endregion
    #endregion

    public void LoginUnnyNet(string Email, string Password,string Nombre)
    {
        // The credentials call gets no callback, and the first-run check below runs right after it
        // without waiting for the result.
        UnnyNet.UnnyNet.AuthorizeWithCredentials(Email, Password, Nombre, null);

        // Any stored value other than the text "true" counts as a first run; the flag is set right
        // after the view opens.
        if (PlayerPrefs.GetString("PrimeraVezUnnyNet") != "true")
        {
            UnnyNetBase.OpenUnnyNet();
            PlayerPrefs.SetString("PrimeraVezUnnyNet","true");
        }
    }
}
