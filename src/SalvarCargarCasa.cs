/*
 * Saves and loads a built house as a CasaSave through SaveGameWeb, under a key for the player, a
 * visited friend or a guild. Awake picks the key and starts a download. loadPieces rebuilds the
 * result, or an empty house after an HTTP error, from uBuildManager's piece prefabs, and outside
 * the game scene it then enters build mode. save() walks the scene's pieces into a fresh CasaSave,
 * and GuardarCasa uploads it while the GuardandoCasa indicator is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using BayatGames.SaveGamePro;
using BayatGames.SaveGamePro.Compression;
using BayatGames.SaveGamePro.Networking;
using System;




public class SalvarCargarCasa : MonoBehaviour
{
    public string secretKey;
    public string url;
    [SerializeField] private uBuildManager managerScript = null;
    public bool CargarPorUsuario;
    [SerializeField] private CasaSave MiCasa = new CasaSave();
    [SerializeField] private GameObject GuardandoCasa = null;
    public bool EsClan;

    /// <summary>
    /// Key choice: a guild (EsClan) uses the guild name plus a fixed suffix. Otherwise
    /// CargarPorUsuario picks the friend name stored in "AmigoCasa" over the player's own
    /// "Username". GuardarCasa uses the same guild and username keys.
    /// </summary>
    void Awake()
    {
        if (!EsClan)
        {
            if (!CargarPorUsuario)
            {
                StartCoroutine(CargarCasaPorUsuario(PlayerPrefs.GetString("Username")));
            }
            else
            {
                StartCoroutine(CargarCasaPorUsuario(PlayerPrefs.GetString("AmigoCasa")));
            }
        }
        else
        {
            StartCoroutine(CargarCasaPorUsuario(PlayerPrefs.GetString("NombreGremio")+"128jf1v182"));

        }
        
    }
    IEnumerator GuardarCasa()
    {
        Debug.Log("Saving...");
        GuardandoCasa.SetActive(true);
        SaveGameWeb web;
        if (!EsClan)
        {
            web = new SaveGameWeb(url, secretKey, PlayerPrefs.GetString("Username"), "123456");
        }
        else
        {
            web = new SaveGameWeb(url, secretKey, PlayerPrefs.GetString("NombreGremio")+"128jf1v182", "123456");
        }
        yield return StartCoroutine(web.Save<CasaSave>("Casa", MiCasa));

        // Either kind of failure is only logged, and the indicator is hidden in both cases.
        if (web.Request.isHttpError || web.Request.isNetworkError)
        {
            Debug.LogError("Save Failed");
            Debug.LogError(web.Request.error);
            Debug.LogError(web.Request.downloadHandler.text);
        }
        else
        {
            Debug.Log("Save Successful");
            Debug.Log("Response: " + web.Request.downloadHandler.text);
        }
        GuardandoCasa.SetActive(false);
    }
    public void Salir()
    {
        Application.LoadLevel("lobby");
    }
    public void save()
    {
        // Starts from a new CasaSave each time, so pieces from an earlier save are not repeated in
        // the data.
        MiCasa = new CasaSave();
        MiCasa.Creador = PlayerPrefs.GetString("Username");
        // Every layer's pieces are activated first because FindGameObjectsWithTag only returns
        // active objects; pieces on hidden layers would otherwise be left out.
        for (int i = 0; i < gameObject.GetComponent<Layers>().layers.Count; i++)
        {
            foreach (GameObject g in gameObject.GetComponent<Layers>().layers[i].layerPieces)
            {
                g.SetActive(true);
            }
        }
        GameObject[] pieces = GameObject.FindGameObjectsWithTag("Piece");
        for (int i = 0; i < pieces.Length; i++)
        {
            // Position is saved in world space and rotation as local Euler angles. Type and layer
            // are stored as strings and parsed back with int.Parse in loadPieces.
            ObjetoCreacion NuevoObjeto = new ObjetoCreacion();
            NuevoObjeto.Posicion = pieces[i].transform.position;
            NuevoObjeto.Rotacion = pieces[i].transform.localEulerAngles;
            NuevoObjeto.Type = pieces[i].GetComponent<PieceTrigger>().type.ToString();
            NuevoObjeto.Layer = pieces[i].GetComponent<PieceTrigger>().layer.ToString();
            MiCasa.MisObjetos.Add(NuevoObjeto);
        }
        for (int u = 0; u < GameObject.Find("uBuildManager").GetComponent<Layers>().layers.Count; u++)
        {
            string MiLayerName = GameObject.Find("uBuildManager").GetComponent<Layers>().layers[u].name;
            MiCasa.Layers.Add(MiLayerName);
        }
        StartCoroutine(GuardarCasa());
    }

    IEnumerator CargarCasaPorUsuario(string Usuario)
    {
        Debug.Log("Loading...");
        SaveGameWeb web = new SaveGameWeb(url, secretKey, Usuario, "123456");
        yield return StartCoroutine(web.Download("Casa"));

        // A network error retries the same key after two seconds in a new coroutine. An HTTP error
        // is treated as no saved house, and an empty one is loaded so the build setup still runs.
        if (web.Request.isHttpError || web.Request.isNetworkError)
        {
            Debug.LogError("Load Failed");
            Debug.LogError(web.Request.error);
            if (web.Request.isNetworkError)
            {
                yield return new WaitForSeconds(2.0f);
                StartCoroutine(CargarCasaPorUsuario(Usuario));
            }
            if (web.Request.isHttpError)
            {
                MiCasa = new CasaSave();
                load();
            }
        }
        else
        {
            Debug.Log("Load Successful");
            MiCasa = web.Load<CasaSave>();
            load();
        }

    }
    public void load()
    {
        StartCoroutine(loadPieces());
    }
    IEnumerator loadPieces()
    {
        // With zero pieces, the loop and the one-frame wait are skipped and the build-mode setup
        // runs at once.
        int piecesCount = MiCasa.MisObjetos.Count;
        if (piecesCount > 0)
        {
            for (int i = 0; i < piecesCount; i++)
            {
                // type indexes managerScript.pieces directly, so the saved value must match the
                // order of the piece list.
                int type = int.Parse(MiCasa.MisObjetos[i].Type);
                int Layer = int.Parse(MiCasa.MisObjetos[i].Layer);

                Quaternion rotation = Quaternion.Euler(MiCasa.MisObjetos[i].Rotacion);
                Vector3 position = MiCasa.MisObjetos[i].Posicion;
                GameObject LoadedToScene = Instantiate(managerScript.pieces[type].prefab, position, rotation);
                LoadedToScene.GetComponent<PieceTrigger>().type = type;
                LoadedToScene.GetComponent<PieceTrigger>().layer = Layer;
                // Layer 0 means the piece belongs to no layer list; layer n is added to layers[n -
                // 1]. Example: a saved "3" goes into layers[2].
                if (!(Layer == 0))
                {

                    GameObject.Find("uBuildManager").GetComponent<Layers>().layers[Layer - 1].layerPieces.Add(LoadedToScene);
                }
                // The tag lets a later save() find this piece again.
                LoadedToScene.tag = "Piece";
            }
            // Waits one frame after all pieces are spawned, before build mode is switched on.
            yield return null;
        }
        if (!GetComponent<uBuildManager>().EscenaDeJuego)
        {
            GetComponent<uBuildManager>().buildModeTrue();
            GetComponent<uBuildManager>().changeCamera(false);
        }
    }
}

/// <summary>
/// Serialized house record: the creator name, the layer names in layer order, and one entry per
/// placed piece.
/// </summary>
[Serializable]
public class CasaSave
{
    public string Creador;
    public List<string> Layers = new List<string>();
    public List<ObjetoCreacion> MisObjetos = new List<ObjetoCreacion>();
}
[Serializable]
public class ObjetoCreacion
{
    public Vector3 Posicion;
    public Vector3 Rotacion;
    public string Type;
    public string Layer;
    public bool DoorOpen;
}
