// Stand-in for the project's copy of UniVRM's runtime loader sample (VRM.Samples.VRMRuntimeLoader). No model is
// built: IniciarDescarga fetches the .vrm bytes at UrlRc through UnityWebRequest (the own avatar, with no UrlRc,
// uses the "UrlPerso" pref and keeps its bytes in the scene's CachePersonaje for the next load) and puts a blank
// placeholder "VRM" object under the loader.
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace VRM.Samples
{
    public class VRMRuntimeLoader : MonoBehaviour
    {
        public bool Jugador;
        public bool YaCargo;
        public bool Descargando;
        public string UrlRc = "";

        public void IniciarDescarga()
        {
            Descargando = true;
            StartCoroutine(Descargar());
        }

        IEnumerator Descargar()
        {
            CachePersonaje cache = Jugador ? FindObjectOfType<CachePersonaje>() : null;
            if (cache == null || !cache.Cargo)
            {
                if (Jugador && string.IsNullOrEmpty(UrlRc)) UrlRc = PlayerPrefs.GetString("UrlPerso");
                using (UnityWebRequest www = UnityWebRequest.Get(UrlRc))
                {
                    yield return www.SendWebRequest();
                    Descargando = false;
                    if (www.error != null)
                    {
                        Debug.LogError("VRM download failed: " + UrlRc + ": " + www.error);
                        yield break;
                    }
                    if (cache != null) { cache.CachePersonajeb = www.downloadHandler.data; cache.Cargo = true; }
                }
            }
            Descargando = false;
            new GameObject("VRM").transform.SetParent(transform, false);
            YaCargo = true;
        }
    }
}
