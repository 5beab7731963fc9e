/*
 * Runs a configured create or destroy action on every client in a Photon room. Accion sends the
 * "Ejecutar" RPC to all players, buffered or not as chosen in the inspector, and each receiver
 * instantiates the prefab under the given parent and destroys the given object, depending on the
 * two action flags.
 */
using UnityEngine;

public class IntanciadorPhoton : MonoBehaviour
{
    private PhotonView PV;

    [Header("Estructura")]
    [SerializeField] private bool EnviarAll;
    [SerializeField] private bool EnviarAllBufered;
    [Header("Intanciar")]
    [SerializeField] private bool IntanciarBool;
    [SerializeField] private Transform RutaIntancia;
    [SerializeField] private GameObject ObjetoIntancia;
    [Header("Eliminar")]
    [SerializeField, Space(5)] private bool EliminarBool;
    [SerializeField] private GameObject EliminarObjeto;

    private void Start()
    {
        // PV is only assigned here, so Accion needs Start to have run and a PhotonView on the same
        // object.
        PV = GetComponent<PhotonView>();
    }

    /// <summary>
    /// With both flags set the RPC is sent twice and the action runs twice on each client.
    /// </summary>
    public void Accion(){
        if (EnviarAll) PV.RPC("Ejecutar", PhotonTargets.All);
        if (EnviarAllBufered) PV.RPC("Ejecutar", PhotonTargets.AllBuffered);
    }

    [PunRPC]
    private void Ejecutar()
    {
        if (IntanciarBool) {
            Instantiate(ObjetoIntancia, RutaIntancia);
        }
        if (EliminarBool) Destroy(EliminarObjeto);
    }
}
