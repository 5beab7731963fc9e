/*
 * Spawns the player's chosen character model under a parent transform and keeps it in sync across
 * the Photon room. The owning client reads the "Personaje" preference in Start and sends a
 * buffered RPC, and every client then replaces the children of Ruta with the chosen prefab. The
 * spawned model is named after the view owner's nickname, and only the owner moves it onto the
 * "Personaje" layer.
 */
using System.Collections.Generic;
using UnityEngine;

public class Intanciador : MonoBehaviour
{
    [SerializeField] private PhotonView PV;
    [SerializeField] private Transform Ruta;

    [SerializeField] public GameObject ActualJugador;
    [SerializeField] private List<GameObject> PersonajesNorma = new List<GameObject>();
    [SerializeField] private List<GameObject> PersonajesLegen = new List<GameObject>();

    private void Start()
    {
        if(PV.isMine){
        string Textp = PlayerPrefs.GetString("Personaje");
        // The preference is read as "kind-index": "0-3" spawns normal prefab 3, "1-3" legendary
        // prefab 3; any other kind spawns nothing.
        string[] Values = Textp.Split('-');

            for(int I = 0; I < Ruta.childCount; I++){
                Destroy(Ruta.GetChild(I).gameObject);
            }

        if (Values[0] == "0"){
                RecibirNormal(int.Parse(Values[1]));
        }
        if (Values[0] == "1"){
            RecibirLengendario(int.Parse(Values[1]));
        }
        }
    }
    /// <summary>
    /// Buffered via the server, so players who join later also receive the call and see the same
    /// model.
    /// </summary>
    public void RecibirNormal(int numerador){PV.RPC("cn",PhotonTargets.AllBufferedViaServer,numerador);}
    public void RecibirLengendario(int numerador){PV.RPC("cl",PhotonTargets.AllBufferedViaServer,numerador);}

    [PunRPC]
    public void cn(int Numerador){
        // An index outside the list is ignored, keeping whatever model is already shown.
        if (Numerador < 0 || Numerador >= PersonajesNorma.Count) return;
        for(int I = 0; I < Ruta.childCount; I++){
                Destroy(Ruta.GetChild(I).gameObject);
            }
        ActualJugador =  Instantiate(PersonajesNorma[Numerador],Ruta);
        // Only the owner's copy is moved to the layer, so remote copies keep the prefab's layers.
        if(PV.isMine) ChangeLayers(ActualJugador,"Personaje");
        ActualJugador.name = PV.owner.NickName;
    }

    [PunRPC]
    public void cl(int Numerador){
        if (Numerador < 0 || Numerador >= PersonajesLegen.Count) return;
        for(int I = 0; I < Ruta.childCount; I++){
                Destroy(Ruta.GetChild(I).gameObject);
            }
        ActualJugador = Instantiate(PersonajesLegen[Numerador], Ruta);
        if (PV.isMine) ChangeLayers(ActualJugador, "Personaje");
        ActualJugador.name = PV.owner.NickName;
    }
    public static void ChangeLayers(GameObject go, string name)
        {
            ChangeLayers(go, LayerMask.NameToLayer(name));
        }
    /// <summary>
    /// Recurses through every child, so the layer applies to the whole model hierarchy and not just
    /// its root.
    /// </summary>
    public static void ChangeLayers(GameObject go, int layer){
            go.layer = layer;
            foreach(Transform t in go.transform) {
                ChangeLayers(t.gameObject, layer);
            }
        }
}
