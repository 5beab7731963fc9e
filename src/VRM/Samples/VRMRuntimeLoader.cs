using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace VRM.Samples
{
    /// <summary>
    /// The avatar's loader of a custom VRM model, on the avatar beside its PhotonView. On the avatar this player owns it
    /// marks itself as the player's own (Jugador) and hands the picked "UrlPerso" to the other players' copies, which
    /// keep it as UrlRc. CargarPersonajesExternos starts the downloads: IniciarDescarga fetches the .vrm bytes at UrlRc
    /// (the own avatar reuses the bytes kept in the scene's CachePersonaje, or keeps them there for the next load) and
    /// puts the model built from them under the loader.
    /// </summary>
    public class VRMRuntimeLoader : MonoBehaviour
    {
        public bool Jugador;
        public bool YaCargo;
        public bool Descargando;
        public string UrlRc = "";

        void Start()
        {
            PhotonView view = GetComponent<PhotonView>();
            if (view != null && view.isMine)
            {
                Jugador = true;
                UrlRc = PlayerPrefs.GetString("UrlPerso");
                view.RPC("RecibirUrl", PhotonTargets.OthersBuffered, UrlRc);
            }
        }

        [PunRPC]
        void RecibirUrl(string url)
        {
            UrlRc = url;
        }

        public void IniciarDescarga()
        {
            Descargando = true;
            StartCoroutine(Descargar());
        }

        IEnumerator Descargar()
        {
            CachePersonaje cache = Jugador ? FindObjectOfType<CachePersonaje>() : null;
            byte[] bytes = cache != null && cache.Cargo ? cache.CachePersonajeb : null;
            if (bytes == null)
            {
                using (UnityWebRequest www = UnityWebRequest.Get(UrlRc))
                {
                    yield return www.SendWebRequest();
                    Descargando = false;
                    if (www.error != null)
                    {
                        Debug.LogError("VRM download failed: " + UrlRc + ": " + www.error);
                        yield break;
                    }
                    bytes = www.downloadHandler.data;
                    if (cache != null) { cache.CachePersonajeb = bytes; cache.Cargo = true; }
                }
            }
            Descargando = false;
            VRMImporter.LoadFromBytes(bytes).transform.SetParent(transform, false);
            YaCargo = true;
        }
    }
}
